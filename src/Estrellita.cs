using UnityEngine;

public class Estrellita : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}

    /// <summary>
    /// Touching the star sends Ganar to the UI, the player and the main camera; each must have a
    /// tagged object present.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Jugador")
        {

            GameObject.FindGameObjectWithTag("UI").SendMessage("Ganar");
            GameObject.FindGameObjectWithTag("Jugador").SendMessage("Ganar");
            Camera.main.SendMessage("Ganar");
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
