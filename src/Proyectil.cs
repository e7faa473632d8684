/*
 * On touching an object tagged objetivo or Proyectil, the projectile pushes that object along its
 * own velocity scaled by fuerzaImpacto. It then turns off its collider and is destroyed two
 * seconds later.
 */
using UnityEngine;

public class Proyectil : MonoBehaviour 
{
    public string objetivo = "Enemigo";
    public float fuerzaImpacto = 1.1f;
    // Use this for initialization
    void Start ()
    {
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.transform.tag == objetivo || other.transform.tag == "Proyectil")
        {
            // The target gets a Rigidbody2D if it has none, so the push below has a body to act
            // on.
            if(other.GetComponent<Rigidbody2D>() == null)
            {
                other.gameObject.AddComponent<Rigidbody2D>();
            }
            if (other.transform.tag == "Jugador")
            {
                // The player receives only the horizontal part, e.g. velocity (5, 2) with 1.1
                // sends (5.5, 0).
                other.SendMessage("AgregaVelocidadExterna", new Vector2(GetComponent<Rigidbody2D>().velocity.x*fuerzaImpacto,0));
            }
            else
            {
                other.GetComponent<Rigidbody2D>().velocity += GetComponent<Rigidbody2D>().velocity*fuerzaImpacto;
                other.GetComponent<Rigidbody2D>().AddForce(GetComponent<Rigidbody2D>().velocity * fuerzaImpacto);
            }
            Destroy(gameObject,2);
            // With the collider off, the projectile cannot hit again during its two remaining
            // seconds.
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
