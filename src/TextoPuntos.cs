using UnityEngine;

/// <summary>
/// A floating score label of PoolPuntos.
/// </summary>
public class TextoPuntos : MonoBehaviour
{
	void ActualizarTexto(string texto)
	{
		GetComponent<TextMesh>().text = texto;
	}
}
