using UnityEngine;

public class ActivarPegaso : MonoBehaviour {

    public GameObject pegaso;
	// Use this for initialization
	void Start () {
	}
    /// <summary>
    /// Private and not called here, so reachable only by name, for example via SendMessage.
    /// </summary>
    void Activar(){
        pegaso.SetActive(true);
    }
    void Desactivar(){
        pegaso.SetActive(false);
    }
    // Update is called once per frame
    void Update () {
	}
}
