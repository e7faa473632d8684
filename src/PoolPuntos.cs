using UnityEngine;

public class PoolPuntos: MonoBehaviour
{
    public GameObject[] puntos;
    public bool crearPuntos;
    public int indice;
    string s2;
	// Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// Reuses labels in a ring, showing the text last set by CrearPuntos.
    /// </summary>
    void Posicion(Vector2 posicion)
    {
        puntos[indice].SetActive(true);
        puntos[indice].transform.position = posicion;
        puntos[indice].SendMessage("ActualizarTexto", s2);
        indice++;
        // Wraps one slot early, so with 5 labels only indices 0 to 3 are used.
        if (puntos.Length <= indice+1)
        {
            indice = 0;
        }
       
    }
    void CrearPuntos(string s)
    {
        s2 = s;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
