using UnityEngine;

public class NoDestruir : MonoBehaviour
{
    public static NoDestruir estadojuego;
	// Use this for initialization
	void Awake ()
    {
        // Keeps the first instance across scene loads and destroys any later copy.
        if (estadojuego == null)
        {
            estadojuego = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (estadojuego != this)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
