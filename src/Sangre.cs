/*
 * Sprays pooled blood pieces: TirarSangre may arm a burst, and on the next Update cantidad pieces
 * from trenSangre are placed at this object's position with a random sideways offset. indiceTren
 * cycles through the pool, so the oldest pieces are reused. Each burst runs once and then opens a
 * delay of duracionRetraso seconds.
 */
using UnityEngine;

public class Sangre: MonoBehaviour
{
    public GameObject[] trenSangre;
    public int indiceTren;
    public bool activado;
    public bool desactivar;
    public float fuerza;
    Vector2 direccion;
    float tiempoRetraso;
    public float duracionRetraso = 2.0f;
    bool retraso;
    bool produccionSangre;
    public int cantidad;

	void ActualizaCantidad(int x)
    {

    }

    void Start ()
    {
        // Every piece starts hidden until a burst places it.
        for (int i = 0; i < trenSangre.Length; i++)
        {
            trenSangre[i].SetActive(false);
        }
        if (activado == true)
        {
            // The int range runs from -(cantidad-1) to cantidad; e.g. cantidad 3 gives -2 to 3,
            // and -2 or -1 resets cantidad to 2.
            int m = Random.Range(-(cantidad - 1), cantidad + 1);
            if (m < 0)
            {
                cantidad = 2;
            }
        }

    }

    void TirarSangre(int nuevaCantidad)
    {
        activado = true;
        cantidad = nuevaCantidad;
        // A negative roll cancels the burst; with cantidad 2 that happens for -2 or -1, about 2
        // of 9 values.
        int b = Random.Range(-cantidad, cantidad + 5);
        if (b < 0)
        {
            activado = false;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(activado == true)
        {
            // A cantidad larger than the pool reuses the same pieces within one burst.
            for(int i = 0; i < cantidad; i++)
            {
                trenSangre[indiceTren].SetActive(false);

                // Unparenting leaves each piece in world space, so it stays put when this object
                // moves.
                trenSangre[indiceTren].transform.parent = null;
                trenSangre[indiceTren].transform.position = transform.position;
                trenSangre[indiceTren].SetActive(true);
                trenSangre[indiceTren].transform.rotation = Quaternion.identity;
                if (transform.eulerAngles.y >= 0)
                {
                    direccion = new Vector2(Mathf.Cos(transform.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.eulerAngles.z * Mathf.Deg2Rad)) * fuerza;
                    // Int ranges exclude the max, so the piece shifts 1 to 3 units left and 0 or 1
                    // unit down.
                    trenSangre[indiceTren].transform.position += new Vector3(-Random.Range(1, 4), Random.Range(-1, 1), 0);
                }
                if (transform.eulerAngles.y >= 180)
                {
                    trenSangre[indiceTren].transform.position += new Vector3(Random.Range(1, 4), Random.Range(-1, 1), 0);
                    direccion = new Vector2(-Mathf.Cos(transform.eulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.eulerAngles.z * Mathf.Deg2Rad)) * fuerza;
                }
                // With 4 pieces the index runs 0 to 3 and then wraps to 0.
                if (indiceTren < trenSangre.Length - 1)
                {
                    indiceTren++;
                }
                else
                {
                    indiceTren = 0;
                }
            }
            retraso = true;
            // Clearing activado makes each TirarSangre call yield at most one burst.
            activado = false;
            tiempoRetraso = Time.time + duracionRetraso;
        }
        if(retraso == true)
        {
            if(Time.time > tiempoRetraso)
            {
                retraso = false;
            }
        }
	}
    
}
