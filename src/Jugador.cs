using UnityEngine;

/// <summary>
/// The player: receives the moves from the UI's buttons, the push of a projectile, the skin of the
/// sign, the power-up and the win.
/// </summary>
public class Jugador : MonoBehaviour
{
	public float velocidadSalto = 8f;
	public float velocidadCaminar = 4f;
	public Sprite[] skins;
	bool gano;

	void Saltar()
	{
		if(!gano){
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, velocidadSalto);
		}
	}
	void Caminar(float direccion)
	{
		if(!gano){
			rigidbody2D.velocity = new Vector2(direccion*velocidadCaminar, rigidbody2D.velocity.y);
		}
	}
	void AgregaVelocidadExterna(Vector2 velocidad)
	{
		rigidbody2D.velocity += velocidad;
	}
	void ActualizarSkin(int signo)
	{
		GetComponent<SpriteRenderer>().sprite = skins[signo];
	}
	void DarPower(int tipo)
	{
		GameObject.FindGameObjectWithTag("UI").SendMessage("DarPowerUp");
	}
	void Ganar()
	{
		gano = true;
		rigidbody2D.velocity = Vector2.zero;
	}
}
