/*
 * Awards points once when the player's collider enters this trigger, and tints a sprite from a
 * twelve-color palette that Start builds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Plataforma : MonoBehaviour
{
	/// <summary>
	/// Set after the first award so later entries give no points; it is public, so it can be preset
	/// or reset from outside.
	/// </summary>
	public bool dioPuntos;
	private Color[] colores;
	public SpriteRenderer spriteBalnco;
	// Use this for initialization
	void Start ()
	{
		colores = new Color[12];
		
		colores [9] = new Color (0.03f, 0.97f, 0.03f, 1f); //Verde
		colores [10] = new Color (0.5f, 0.96f, 0.05f, 1f); //Verde claro
		colores [11] = new Color (0.95f, 0.01f, 0.01f, 1);//Rojo
		colores [0] = new Color (0.01f, 0.01f, 0.92f, 1);//Azul
		colores [1] = new Color (0.25f, 0f, 0.99f, 1);//Azul marino
		colores [2] = new Color (0.49f, 0.03f, 0.93f, 1);//Morado
		colores [3] = new Color (0.72f, 0.03f, 0.95f, 1f); //Magenta
		colores [4] = new Color (0.04f, 0.97f, 0.97f, 1f); //Cian
		colores [5] = new Color (0.96f, 0.51f, 0.03f, 1f);
		colores [6] = new Color (0.94f, 0.26f, 0.03f, 1f);
		colores [7] = new Color (0.98f, 0.98f, 0.03f, 1f);
		colores [8] = new Color (0.97f, 0.74f, 0.05f, 1f);
	}
    void CambiarColor(int indice)
	{
		// Works only after Start has filled the palette; indice must be 0 to 11.
		spriteBalnco.color = colores[indice];
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.tag == "Jugador" && !dioPuntos)
		{
			// Sends DarPuntos to the first object found with the UI tag.
			GameObject.FindGameObjectWithTag("UI").SendMessage("DarPuntos");
			dioPuntos=true;
		}
	}
	void Update()
	{
	}
}
