/*
 * Runs the menu and level flow around a zodiac sign chosen from the player's birth date. The day
 * and month menus fill dia and mes, and the OK button appears once both are set. ActualizarSigno
 * turns the date into signo (0 to 11) and scatters the other sign icons. IniciarJuego and
 * Siguiente load a scene asynchronously. Update then polls for an object tagged "Jugador", shows a
 * short ready screen and sends it the sign as a skin. DarPuntos, DarPowerUp, Morir and Ganar are
 * private with no caller here; Unity's SendMessage can still reach them by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AdministradorJuego : MonoBehaviour {

	//load level
	public string nivelACargar = "Prototipo";
	/// <summary>
	/// When false, Update shows pantallaListo; it turns false when the player is found and back to
	/// true once duracionListo has passed.
	/// </summary>
	public bool preparando = true;
	/// <summary>
	/// dia and mes stay -1 until picked, so the date check (both above 0) fails until the player
	/// has chosen both.
	/// </summary>
	public int dia = -1;
	public int mes = -1;
	/// <summary>
	/// Absolute Time.time at which the power-up expires, not a remaining duration.
	/// </summary>
	public float tiempoPowerUp;
	public float duracionPowerUp = 4f;
	public GameObject gracias;
	/// <summary>
	/// Indexed with month minus one, so ActualizarMes expects m from 1 to 12.
	/// </summary>
	string[] mesesS= {
		"JAN",
		"FEB",
		"MARCH",
		"APRIL",
		"MAY",
		"JUN",
		"JULY",
		"AGO",
		"SEP",
		"OCT",
		"NOV",
		"DIC"
	};
	/// <summary>
	/// The outer index is signo, ordered Aquarius (0) to Capricorn (11) to match ActualizarSigno;
	/// the rows have different lengths (Pisces 6, Sagittarius 4), so Morir picks using each row's
	/// own Length.
	/// </summary>
	string[][] horoscopo = {
		new string[]{
			"Aquarius: you win",
			"Aquarious: You will have new friends",
			"Aquarious: You be happy",
			"Aquarious: Maybe you win in the next play",
			"Aquarious: You don't give up"}
		,
		new string[]{
			"Pisces: You will have new friends.",
			"Pisces: You will have a loving relationship.",
			"Pisces: You have the energy to create.",
			"Pisces: Make big changes.",
			"Pisces: You will have more luck.",
			"Pisces: Stay alert."
		},
		new string[]{
			"Aries:",
			"Aries:",
			"Aries:",
			"Aries:",
			"Aries: Stay alert to new chances."
		},
		new string[]{
			"Taurus: You will have new friends.",
			"Taurus:",
			"Taurus:",
			"Taurus:",
			"Taurus:"
		},
		new string[]{
			"Gemini:",
			"Gemini:",
			"Gemini:",
			"Gemini:",
			"Gemini:"
		},
		new string[]{
			"Cancer:",
			"Cancer:",
			"Cancer:",
			"Cancer:",
			"Cancer:"
		},
		new string[]{
			"Leo:",
			"Leo:",
			"Leo:",
			"Leo:",
			"Leo:"
		},
		new string[]{
			"Virgo:",
			"Virgo:",
			"Virgo:",
			"Virgo:",
			"Virgo:"
		},
		new string[]{
			"Libra:",
			"Libra:",
			"Libra:",
			"Libra:",
			"Libra:"
		},
		new string[]{
			"Scorpio:",
			"Scorpio:",
			"Scorpio:",
			"Scorpio:",
			"Scorpio:"
		},
		new string[]{
			"Sagittarius:",
			"Sagittarius:",
			"Sagittarius:",
			"Sagittarius:"
		},
		new string[]{
			"Capricorn:",
			"Capricorn:",
			"Capricorn:",
			"Capricorn:",
			"Capricorn:"
		}
	};

	/// <summary>
	/// False means "waiting for the player": Update shows pantallaCargar and hides the score until
	/// a "Jugador" object exists.
	/// </summary>
	public bool actualizarJugador = true;
	//text level
	public int puntos;
	public int signo;
	public int nivel;
	public bool tienePowerUp;
	public Text puntosTexto;
	public Text diaTexto;
	public Text mesTexto;
	public Text horoscopoTexdto;
	public Text powerUpDuracionTexto;

	public bool iniciar;
	public bool actualizoSigno;
	float tiempoListo;
	public float duracionListo=0.2f;
	public GameObject estrellaUI;
	public GameObject menuDias;
	public GameObject menuMeses;
	public GameObject botonOKfecha;
	public GameObject trueno;
	//pantallas
	public GameObject pantallaPerder;
	public GameObject pantallaCargar;
	public GameObject pantallaGanar;
	public GameObject pantallaListo;

	//signos
	public GameObject[]signos;
	public GameObject pantallaSigno;
	public GameObject titulo;

	//Funciones
	void DarPuntos(){
		
		puntos++;
	}
	void DarPowerUp(){
		tiempoPowerUp = Time.time+duracionPowerUp;
		tienePowerUp = true;
	}
	/// <summary>
	/// Example: nivel 0 becomes 1 and loads "Nivel1"; when nivel reaches 2, only the gracias object
	/// is shown.
	/// </summary>
	public void Siguiente(){
		pantallaGanar.SetActive(false);
		nivel ++;
		if(nivel!=2){
			nivelACargar="Nivel"+nivel;
			StartCoroutine("Cargar");
		}else{
			gracias.SetActive(true);
		}
	}
	/// <summary>
	/// Each menu opens only while the other is closed, so only one list shows at a time.
	/// </summary>
	public void AbrirDia(){
		if(!menuMeses.activeSelf){
			menuDias.SetActive(true);
		}
	}
	public void AbrirMes(){
		if(!menuDias.activeSelf){
			menuMeses.SetActive(true);
		}
	}
	public void ActualizarDia(int d){
		dia=d;
		diaTexto.text = d.ToString ();
		menuDias.SetActive(false);
		// The button is only ever shown here and never hidden again, so it stays once both values
		// are set.
		if(dia>0 && mes>0){
			botonOKfecha.SetActive(true);
		}
	}
	public void ActualizarMes(int m){
		mes=m;
		menuMeses.SetActive(false);
		// Example: m = 3 reads mesesS[2], "MARCH".
		mesTexto.text=mesesS[m-1];
		if(dia>0 && mes>0){
			botonOKfecha.SetActive(true);
		}
	}
	//Colleciones
	IEnumerator Cargar(){
		// The 0.4 s wait lets the loading screen appear before the load starts; the loop then
		// yields one frame at a time until the scene is loaded.
		yield return new WaitForSeconds(0.4f);
		AsyncOperation async =  Application.LoadLevelAsync(nivelACargar);
		while (!async.isDone) 
		{          
			yield return null;      
		}	
	}
	public void Saltar(){
		// Needs an object tagged "Jugador" in the scene; the input is forwarded by message name to
		// that object.
		GameObject.FindGameObjectWithTag("Jugador").SendMessage("Saltar");
	}
	public void Avanzar(float direccion){
		GameObject.FindGameObjectWithTag("Jugador").SendMessage("Caminar",direccion);
	}
	/// <summary>
	/// Setting iniciar stops the sign-icon animation in Update. Clearing actualizarJugador makes
	/// Update keep the loading screen up until the new scene's player is found.
	/// </summary>
	public void IniciarJuego(){
		pantallaCargar.SetActive(true);
		iniciar=true;
		titulo.SetActive(false);
		StartCoroutine("Cargar");
	
		actualizarJugador=false;
	}
	/// <summary>
	/// Each month splits at a cutoff day between two signs. Example: mes 3, dia 21 gives 2 (Aries);
	/// mes 1, dia 10 gives 11 (Capricorn). If mes is outside 1 to 12, signo keeps its previous
	/// value.
	/// </summary>
	public void ActualizarSigno(int x){
		if(mes == 1){
			if(dia >=20){
				signo = 0;
			}else{
				signo = 11;
			}
		}
		if(mes == 2){
			if(dia <=18){
				signo = 0;				
			}else{
				signo = 1;
			}
		}
		if(mes == 3){
			if(dia <=20){
				signo = 1;
			}else{
				signo = 2;
			}
		}
		if(mes == 4){
			if(dia <=19){
				signo = 2;
			}else{
				signo = 3;
			}
		}
		if(mes == 5){
			if(dia <=20){
				signo = 3;
			}else{
				signo = 4;
			}
		}
		if(mes == 6){
			if(dia <=20){
				signo = 4;
			}else{
				signo = 5;
			}

		}
		if(mes == 7){
			if(dia <=20){
				signo = 5;
			}else{
				signo = 6;
			}
		}
		if(mes == 8){
			if(dia <=22){
				signo = 6;
			}else{
				signo = 7;
			}
		}
		if(mes == 9){
			if(dia <=22){
				signo = 7;
			}else{
				signo = 8;
			}
		}
		if(mes == 10){
			if(dia <=22){
				signo = 8;
			}else{
				signo = 9;
			}
		}
		if(mes == 11){
			if(dia <=21){
				signo = 9;
			}else{
				signo = 10;
			}
		}
		if(mes == 12){
			if(dia <=21){
				signo = 10;
			}else{
				signo = 11;
			}
		}
		// From now on Update moves only the chosen sign's icon.
		actualizoSigno=true;
		pantallaSigno.SetActive(false);
		trueno.SetActive(true);
		// Each icon except the chosen one gets a Rigidbody2D. Its velocity has components from -1
		// to 1 scaled by an int from 20 to 59, and its gravity scale is an int from 3 to 9, so it
		// falls away. A star is spawned at its spot under this object, and the icon is greyed out.
		for(int i=0;i<signos.Length;i++){
			if(i != signo){
				signos[i].AddComponent<Rigidbody2D>();
				signos[i].rigidbody2D.velocity = new Vector2(Random.Range(-1f,1f),Random.Range(-1f,1f))*Random.Range(20,60);
				GameObject estrella =(GameObject)GameObject.Instantiate (estrellaUI, signos[i].transform.position,signos[i].transform.rotation);
				estrella.transform.parent=gameObject.transform;
				signos[i].rigidbody2D.gravityScale = Random.Range(3,10);
				signos[i].GetComponent<Image>().color = new Color(0.4f,0.4f,0.4f,1f);
			}
		}
	}
	public void Reiniciar(){
		// Reloads the current scene; clearing actualizarJugador makes Update redo player detection
		// and the ready screen.
		Application.LoadLevel(Application.loadedLevelName);
		pantallaPerder.SetActive(false);
		actualizarJugador = false;
	}
	//palabras de la maquina
	void Morir(){
		puntos=0;
		int i = Random.Range(0,horoscopo[signo].Length);
		horoscopoTexdto.text = "Horoscope:\n "+horoscopo[signo][i];
		pantallaPerder.SetActive(true);
	}
	/// <summary>
	/// The sign picker and the title appear only in the scene named "menu"; the date OK button
	/// starts hidden.
	/// </summary>
	void Start () {
		botonOKfecha.SetActive(false);
		if(Application.loadedLevelName!="menu"){
			pantallaSigno.SetActive(false);
			titulo.SetActive(false);
			
		}else{
			pantallaSigno.SetActive(true);
			titulo.SetActive(true);
		}
	}
	void Ganar(){
		pantallaGanar.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if(tienePowerUp){
			powerUpDuracionTexto.text = "Power Up: "+((int)(Time.time-tiempoPowerUp)).ToString();
		}else{
			powerUpDuracionTexto.text = string.Empty;
		}

		// The power-up ends on the first frame after Time.time passes tiempoPowerUp.
		if(tiempoPowerUp < Time.time && tienePowerUp){
			tienePowerUp=false;
		}
		//inicio
		if(!iniciar){
			// Before the game starts, each icon follows its own sine path; the phase offsets i*8
			// and i*9 spread the icons out. The x swing is 405*0.4 = 162 and the y swing is 140.
			for(int i=0;i<signos.Length;i++){
				float k  = 140f*Mathf.Sin(Time.time*0.1f-i*8);
				float g = 405f*Mathf.Sin(Time.time*0.1f-i*9);
				if(!actualizoSigno){
					signos[i].transform.localPosition = new Vector3(g*0.4f-i*0.1f,k-0.4f,0);
				}else{
					if(i==signo){
						signos[i].transform.localPosition = new Vector3(g*0.4f-i*0.1f,k-0.4f,0);
					}
				}

			}
		}

		//En la escena
		puntosTexto.enabled = actualizarJugador;
		pantallaCargar.SetActive(!actualizarJugador);
		pantallaListo.SetActive(!preparando);
		// Runs once per load because actualizarJugador is set true inside; it hides the win
		// screen, opens the ready window and sends signo to the player's ActualizarSkin.
		if(GameObject.FindGameObjectWithTag("Jugador")!=null && !actualizarJugador){
			if(!actualizarJugador){
				
				actualizarJugador=true;
				pantallaGanar.SetActive(false);
				tiempoListo = Time.time + duracionListo;
				preparando=false;
			}
			GameObject.FindGameObjectWithTag("Jugador").SendMessage("ActualizarSkin",signo);
		}
		// After duracionListo seconds, setting preparando true hides pantallaListo on the next
		// frame.
		if(tiempoListo <Time.time && !preparando){
			preparando=true;
		}

		//score
		if(puntos < 10){
			puntosTexto.text = "00"+puntos.ToString();
		}
		if(puntos>=10 && puntos<100){
			puntosTexto.text = "0"+puntos.ToString();
		}
		if(puntos>=100){
			puntosTexto.text = puntos.ToString();
		}
	}
}
