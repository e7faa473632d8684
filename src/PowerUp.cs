/*
 * A pickup that chooses its type, shows the matching sprite and bobs around its start point. When
 * the object tagged Jugador touches it, it attaches an effect to that object, sends DarPower with
 * the type and destroys itself.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    public int tipoPOwerUp;
    public bool prueba;
    public Sprite[] spriteP;
    public GameObject efectoExplosion;
    public Vector2 posicionInicial;
	private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.transform.tag == "Jugador")
        {
            GameObject efecto = (GameObject)Instantiate(efectoExplosion, transform.position, Quaternion.identity);
            efecto.transform.parent = other.transform;
            Destroy(efecto, 5);
            other.SendMessage("DarPower", tipoPOwerUp);
            Destroy(gameObject);
        }
    }
    void Start ()
    {
        if(prueba == false)
        {
            // Int Random.Range excludes 3, so the type is 0, 1 or 2.
            tipoPOwerUp = Random.Range(0, 3);
        }
        if(tipoPOwerUp >= spriteP.Length)
        {
            // Steps back only once, e.g. type 2 with two sprites becomes 1.
            tipoPOwerUp = tipoPOwerUp - 1;
        }
        GetComponent<SpriteRenderer>().sprite = spriteP[tipoPOwerUp];
        posicionInicial = transform.position;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Sin gives an offset of -1 to +1 units that repeats about every 0.63 seconds.
        transform.position = posicionInicial + Vector2.up * Mathf.Sin(Time.time*10);
	}
}
