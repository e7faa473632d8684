/*
 * Picks a random look for the enemy, waits five seconds, then shoots a projectile at the object
 * tagged Jugador whenever it is within 10 units, pausing duracionEspera seconds between shots.
 * AplicaDaño shows the blood object, stops shooting for good through morir, and removes the enemy
 * five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemigo : MonoBehaviour
{
    public GameObject proyectil;
    public GameObject sangre;
    public SpriteRenderer sprite;
    public Sprite[] spriteENemigos;
    public float timepoEspera;
    public float duracionEspera;
    Vector2 velocidadDisparar;
    private float t;
    public bool morir;
    public float fuerzaDisparo;
    GameObject jugador;
    bool activado;
	// Use this for initialization
	void Start ()
    {
        // Random.Range with int bounds excludes the max, so every index of spriteENemigos can be
        // picked; the array must not be empty.
        int s = Random.Range(0, spriteENemigos.Length);
        sprite.sprite = spriteENemigos[s];
        jugador = GameObject.FindGameObjectWithTag("Jugador");
        // Shooting stays off until t, five seconds after Start.
        t = Time.time+5;
    }

    void AplicaDaño(float x)
    {
        sangre.SetActive(true);
        activado = false;
        morir = true;
        Destroy(gameObject, 5);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (activado == true)
        {
            if (Time.time > timepoEspera)
            {
                if (Vector2.Distance(jugador.transform.position, transform.position) < 10.0f)
                {
                    // This raw vector toward the player sets the projectile's angle and, once
                    // normalized, its direction.
                    velocidadDisparar = jugador.transform.position - transform.position;
                    if (gameObject.GetComponent<Rigidbody2D>() == null)
                    {
                        gameObject.AddComponent<Rigidbody2D>();
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                    }

                    // Atan2 turns the aim vector into a Z rotation, e.g. (3, 3) gives 45 degrees,
                    // so the projectile faces the player.
                    GameObject nuevoProyectil = (GameObject)Instantiate(proyectil, transform.position, Quaternion.Euler(0, 0, Mathf.Atan2(velocidadDisparar.y,
                   velocidadDisparar.x) * Mathf.Rad2Deg));

                    if (GetComponent<Rigidbody2D>() != null)
                    {
                        nuevoProyectil.GetComponent<Rigidbody2D>().velocity = velocidadDisparar.normalized * fuerzaDisparo;
                    }
                    // The next shot waits until duracionEspera more seconds pass.
                    timepoEspera = Time.time + duracionEspera;
                }

            }
        }
        // Turns shooting on once the startup delay has passed, unless the enemy was hit.
        if (Time.time > t && activado == false && !morir)
        {

            activado = true;
        }
    }
    
}
