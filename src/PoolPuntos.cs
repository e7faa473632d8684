/*
 * Reuses a fixed set of score objects in turn: CrearPuntos stores the text, and each Posicion call
 * shows the next object at the given point and sends it that text.
 */
using UnityEngine;

public class PoolPuntos: MonoBehaviour
{
    public GameObject[] puntos;
    public bool crearPuntos;
    public int indice;
    string texto;
	// Use this for initialization
	void Start ()
    {
	
	}

    void Posicion(Vector2 posicion)
    {
        puntos[indice].SetActive(true);
        puntos[indice].transform.position = posicion;
        puntos[indice].SendMessage("ActualizarTexto", texto);
        // With 3 objects the index runs 0, 1, 2 and then wraps to 0, so the oldest entry is
        // reused.
        indice++;
        if (puntos.Length <= indice)
        {
            indice = 0;
        }
       
    }
    void CrearPuntos(string s)
    {
        texto = s;
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
