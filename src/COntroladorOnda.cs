/*
 * Plays the attached AudioSource on a loop and reads its spectrum every frame. Fixed bins are
 * summed into 12 values in pcp, and the loudest index shapes a row of spawned objects laid out
 * along a sine wave. Start spawns numeroObjetos objects; every fourth one is a platform or an
 * enemy platform. Update ramps the pitch up to 1, or holds it at 0.1 after a Morir message. It
 * recolours every fourth object with the loudest index and places estrellita above the end of the
 * row.
 */
using UnityEngine;

public class COntroladorOnda : MonoBehaviour {
	public int indicePlataformaActual;
	public int indiceMayor;
	public float aumento;
	/// <summary>
	/// Added to indiceMayor to form the target y of temp, which later becomes the horizontal
	/// spacing.
	/// </summary>
	public float separacionPlataformas=2;
	public float dampTime;
	Vector2 temp;
	int k;
	public GameObject estrellita;
	/// <summary>
	/// Twelve sums of spectrum bins, recomputed every frame; their index range matches the 0 to 11
	/// value sent through CambiarColor.
	/// </summary>
	public float[] pcp;
	public float[] pcpNormalizado;
	float tiempoRetraso;
	public float duracionRetraso;
	/// <summary>
	/// Refreshed only every duracionRetraso seconds, so temp.x follows a stepped target.
	/// </summary>
	public float frecuenciaTotal;
	Vector2 velocity;
	Vector2 velocity2;
	public float factorX;
	//normal
	public float factorIndiceX;
	public float rapidez;
	float amplitudeX = 10.0F;
	public float amplitudeY = 5.0F;
	public float omegaX = 1.0F;
	public float omegaY = 5.0F;
	public Vector2 velocidad;
	public int corrimientoPlataformas;
	public int corrimientoPlataformasTemp;
	bool pusoJugador;

	public Vector2 corrimiento;
	public float factorIndiceY;

	/// <summary>
	/// Size of the spectrum buffer. Unity needs a power of two from 64 to 8192, and the bin reads
	/// below go up to index 3600, so the value must stay above that.
	/// </summary>
	public int muestras=4096;

	float index;
	//Objetos
	public GameObject objeto;
	public GameObject objetoPlataforma;
	public GameObject objetoPlataformaEnemigo;
	public GameObject jugador;
	public GameObject fondo;
	public Vector3 separacionJugador;
	public int indiceJugador;
	public int numeroObjetos;
	public GameObject[] cubos;
	public GameObject[] plataformas;

	//Sonido
	float[] espectro;
	public float f;

	Color[] colores;
	bool morir;

	/// <summary>
	/// Reached by message name; from the next Update the pitch stays at 0.1.
	/// </summary>
	void Morir(){

		morir = true;
	}
	// Use this for initialization
	void Start () {
		//inicializar colores
		colores = new Color[12];
		colores[9] = new Color(0.030f,0.97f,0.03f,1);
		colores[10] = new Color(0.50f,0.96f,0.05f,1);
		colores[11] = new Color(0.95f,0.01f,0.01f,1);
		colores[0] = new Color(0.01f,0.01f,0.92f,1);
		colores[1] = new Color(0.25f,0f,0.99f,1);
		colores[2] = new Color(0.49f,0.03f,0.93f,1);
		colores[3] = new Color(0.72f,0.03f,0.95f,1);
		colores[4] = new Color(0.04f,0.97f,0.97f,1);
		colores[5] = new Color(0.96f,0.51f,0.03f,1);
		colores[6] = new Color(0.94f,0.26f,0.03f,1);
		colores[7] = new Color(0.98f,0.98f,0.03f,1);
		colores[8] = new Color(0.97f,0.74f,0.05f,1);
		pcp = new float[12];
		pcpNormalizado = new float[12];

		// Starts silent; the first ramp step in Update raises the volume to 1.
		audio.loop =true;
		audio.Play();
		espectro=new float[muestras];
		audio.volume =0;
		corrimientoPlataformasTemp=corrimientoPlataformas;
		cubos = new GameObject[numeroObjetos];//Plataformas y enemigos
		// Slots 0, 4, 8, and so on hold platforms. k ranges from -3 to 9, so 9 of 13 values (1 to
		// 9) give a normal platform and 4 (-3 to 0) give an enemy one.
		for(int i=0;i<numeroObjetos;i++){
			if(i%4!=0){
			cubos[i] = (GameObject)GameObject.Instantiate(objeto, transform.position, transform.rotation);
			}else{
				int k = Random.Range(-3,10);
				if(k>0){
					cubos[i]=(GameObject)GameObject.Instantiate(objetoPlataforma, transform.position, transform.rotation);
				}else{
					cubos[i]=(GameObject)GameObject.Instantiate(objetoPlataformaEnemigo, transform.position, transform.rotation);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!morir){
		// Pitch rises 0.01 per frame, reaching 1 after about 100 frames; during the ramp the
		// spacing factorIndiceX follows the pitch.
		if(aumento<1f){
			aumento+=0.01f;
			audio.pitch = aumento;
			factorIndiceX=aumento;
			audio.volume=1;
		}else{
			aumento=1f;
		}
		}else{
			aumento = 0.1f;
		}
		audio.pitch = aumento;

		// Fills espectro from channel 0 using a Blackman-Harris window; the bin indices below need
		// muestras above 3600.
		audio.GetSpectrumData(espectro,0,FFTWindow.BlackmanHarris);
		pcp[0] = espectro[11]+espectro[22]+espectro[45]+espectro[90]+espectro[180]+espectro[360]+espectro[720]+espectro[1440]+espectro[2880];

		pcp[1] = espectro[11]+espectro[24]+espectro[48]+espectro[94]+espectro[189]+espectro[378]+espectro[756]+espectro[1512]+espectro[3024];
		pcp[2] = espectro[12]+espectro[25]+espectro[50]+espectro[100]+espectro[200]+espectro[400]+espectro[800]+espectro[1600]+espectro[3200];
		pcp[3] = espectro[13]+espectro[26]+espectro[53]+espectro[106]+espectro[212]+espectro[424]+espectro[848]+espectro[1696]+espectro[3392];
		pcp[4] = espectro[14]+espectro[28]+espectro[56]+espectro[112]+espectro[225]+espectro[450]+espectro[900]+espectro[1800]+espectro[3600];
		pcp[5] = espectro[14]+espectro[30]+espectro[59]+espectro[119]+espectro[238]+espectro[476]+espectro[952]+espectro[1904];
		pcp[6] = espectro[15]+espectro[32]+espectro[63]+espectro[126]+espectro[252]+espectro[505]+espectro[1010]+espectro[2020];
		pcp[7] = espectro[17]+espectro[34]+espectro[68]+espectro[136]+espectro[272]+espectro[544]+espectro[1088]+espectro[2176];
		pcp[8] = espectro[18]+espectro[36]+espectro[72]+espectro[144]+espectro[288]+espectro[576]+espectro[1152]+espectro[2304];
		pcp[9] = espectro[19]+espectro[38]+espectro[76]+espectro[152]+espectro[304]+espectro[608]+espectro[1216]+espectro[2432];
		pcp[10] = espectro[20]+espectro[40]+espectro[80]+espectro[160]+espectro[320]+espectro[640]+espectro[1280]+espectro[2560];
		pcp[11] = espectro[21]+espectro[42]+espectro[84]+espectro[168]+espectro[337]+espectro[674]+espectro[1348];

		if(Time.time>tiempoRetraso){
			tiempoRetraso=Time.time+duracionRetraso;
			frecuenciaTotal=pcp[0]+pcp[1]+pcp[2]+pcp[3]+pcp[4]+pcp[5]+pcp[6]+pcp[7]+pcp[8]+pcp[9]+pcp[10]+pcp[11];
			frecuenciaTotal*=1.1f;
		}


		// Ties keep the lower index, since only a strictly larger value replaces max.
		float max = pcp[0];
		indiceMayor = 0;
		for(int i=0; i<pcp.Length;i++){
			if(max<pcp[i]){
				max = pcp[i];
				indiceMayor = i;
			}

		}

		// The wave phase advances by f per second.
		index +=  Time.deltaTime*f;

		float x = amplitudeX*Mathf.Cos(omegaX*index); 
		float y = amplitudeY*Mathf.Sin(omegaY*index); 

		if(Input.GetKey(KeyCode.RightArrow)&& f < 2){
			f+= velocidad.x*Mathf.Deg2Rad;
		}
		if(Input.GetKey(KeyCode.LeftArrow)&& f > 0){
			f-= velocidad.x*Mathf.Deg2Rad;
		}

		if(Input.GetKey(KeyCode.UpArrow)&& amplitudeY < 10){
			amplitudeY+=velocidad.y;
		}
		// Fixed at 2π, so the wave completes one cycle per unit of index.
		omegaY =2f*Mathf.PI;
		if(Input.GetKey(KeyCode.DownArrow)){
			amplitudeY-=velocidad.y;
		}

		if(aumento >=1.0f){
			if(factorIndiceX < factorX){
			factorIndiceX += 0.05f;
			}
		}

		// Example: frecuenciaTotal 0.1, indiceMayor 3 and separacion 2 give a target of (3, 2.0);
		// SmoothDamp eases temp there over about dampTime.
		temp = Vector2.SmoothDamp(temp, new Vector2(frecuenciaTotal*30,(indiceMayor+separacionPlataformas)*0.4f), ref velocity, dampTime);
		if(amplitudeY == 0){
			amplitudeY = 0.1f;
		}
		// Example: indiceMayor 2 gives f = 0.36. This value replaces any arrow-key change to f
		// before the next frame's phase step.
		f=(indiceMayor+10)*0.03f;
		if(aumento >= 1f){
		factorIndiceX = temp.y;
		}
		// Object i goes to x = i*factorIndiceX - corrimiento.x, on the wave with phase lag
		// i*corrimiento.y. Example: spacing 2 and i = 5 give x = 10 - corrimiento.x.
		for(int i=0;i<cubos.Length;i++){
		corrimientoPlataformasTemp --;
			if(i%4==0){
		cubos[i].SendMessage("CambiarColor",indiceMayor);	
			}
			

			if(i==0){
				k=0;
			}

			y = amplitudeY * Mathf.Sin(omegaY * index - i*corrimiento.y);
			cubos[i].transform.localPosition = new Vector2(i*factorIndiceX-corrimiento.x,y-factorIndiceY);
		// Both of the last two objects set the star's position, so the last one's position stands;
		// |sin(time)| bobs it between 0 and 0.5 above separacionJugador.
		if(i>= cubos.Length-2){
				pusoJugador=true;
				estrellita.transform.position = cubos[i].transform.localPosition+separacionJugador+new Vector3(0,0.5f*Mathf.Abs(Mathf.Sin(Time.time))
					,0);

			}

			}
		

	}
}
