// The start: a short example program that plays the host's part. It builds the scenes from code as
// Unity would load them, runs the frames, and turns typed commands into what a player does.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Programa
{
	/// <summary>
	/// Set by Preparar before the levels are registered and read by Nivel on each load, so every
	/// later load of Prototipo or Nivel1 builds its tone from the latest value.
	/// </summary>
	static float frecuencia;
	/// <summary>
	/// Twelve names in the order of AdministradorJuego.signos, which Menu builds from this array.
	/// Mostrar indexes it with a.signo, so a signo outside 0 to 11 throws there.
	/// </summary>
	static readonly string[] nombresSignos = { "Aquarius", "Pisces", "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn" };

	public static void Main(string[] args)
	{
		// With this setting, floats joined into strings, such as the pitch that Mostrar prints,
		// use a dot as the decimal sign on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Without an argument the tone is 440 Hz. An argument that is not a number throws before
		// any scene is built.
		Preparar(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 440);
		Mostrar();
		string linea;
		// Reads until the input ends. A blank line runs no frame and prints nothing. Every other
		// line is echoed, run, and followed by the screen.
		while ((linea = Console.ReadLine()) != null)
		{
			if (linea.Trim().Length == 0) continue;
			Console.WriteLine("> " + linea);
			Ejecutar(linea.Trim());
			Mostrar();
		}
	}

	// The music of the levels is a tone of this frequency, in Hz.
	public static void Preparar(float tono)
	{
		frecuencia = tono;
		Anfitrion.Reiniciar();
		Anfitrion.RegistrarNivel("menu", Menu);
		Anfitrion.RegistrarNivel("Prototipo", Nivel);
		Anfitrion.RegistrarNivel("Nivel1", Nivel);
		Anfitrion.CargarNivel("menu");
		Anfitrion.Cuadros(1);
	}

	// One command a line: a public method of AdministradorJuego with its argument (a UI button),
	// "enviar OBJETO MENSAJE [valor]" (a message from another object), "tocar OBJETO OBJETO" (a touch
	// that the physics would report), "tecla FLECHA CUADROS" (an arrow key held), or "esperar SEGUNDOS".
	public static void Ejecutar(string linea)
	{
		// The line is split on single spaces, so a doubled space gives an empty part. A missing
		// part throws IndexOutOfRangeException, and nothing here catches it.
		string[] p = linea.Split(' ');
		// esperar and tecla return before the closing frame of this method. So esperar 1 runs
		// exactly 50 frames of 0.02 s each, the ceiling of 50 − 0.001.
		if (p[0] == "esperar")
		{
			Anfitrion.Esperar(float.Parse(p[1], CultureInfo.InvariantCulture));
			return;
		}
		if (p[0] == "tecla")
		{
			// Enum.Parse is case-sensitive here, so uparrow throws. tecla RightArrow 10 holds the
			// key for 10 frames and releases it before the next command.
			var tecla = (KeyCode)Enum.Parse(typeof(KeyCode), p[1]);
			Anfitrion.Tecla(tecla, true);
			Anfitrion.Cuadros(int.Parse(p[2]));
			Anfitrion.Tecla(tecla, false);
			return;
		}
		if (p[0] == "tocar")
		{
			// Both names must match active objects in the scene. Tocar itself then does nothing
			// unless both have an enabled Collider2D.
			if (Buscar(p[1]) == null || Buscar(p[2]) == null) Console.WriteLine("no hay objeto " + p[1] + " o " + p[2]);
			else Anfitrion.Tocar(Buscar(p[1]), Buscar(p[2]));
		}
		else if (p[0] == "enviar")
		{
			GameObject objeto = Buscar(p[1]);
			// The argument's type comes from the first method of that name found across all types
			// in AdministradorJuego's assembly, not necessarily the receiver's class. With no
			// value given, Argumento supplies that type's default.
			if (objeto == null) Console.WriteLine("no hay objeto " + p[1]);
			else objeto.SendMessage(p[2], Argumento(typeof(AdministradorJuego).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).FirstOrDefault(m => m.Name == p[2]), p.Length > 3 ? p[3] : null));
		}
		else
		{
			// Only a public method of AdministradorJuego counts as a button. It runs on the object
			// that Ui() finds, with p[1] as its argument when it takes one.
			MethodInfo boton = typeof(AdministradorJuego).GetMethod(p[0]);
			if (boton == null) Console.WriteLine("orden desconocida: " + p[0]);
			else boton.Invoke(Ui(), boton.GetParameters().Length == 0 ? null : new[] { Argumento(boton, p.Length > 1 ? p[1] : null) });
		}
		// One frame lets Start, Update and coroutines react. A level the command asked for loads
		// at the start of this frame, before Mostrar prints.
		Anfitrion.Cuadros(1);
	}

	static object Argumento(MethodInfo metodo, string texto)
	{
		if (metodo == null || metodo.GetParameters().Length == 0) return null;
		Type tipo = metodo.GetParameters()[0].ParameterType;
		// With no text the value is the type's default: 0 for a number, (0, 0) for a Vector2.
		if (texto == null) return Activator.CreateInstance(tipo);
		// A Vector2 is written x,y with no space, because Convert.ChangeType has no rule for this
		// struct. For example, 0,5 gives (0, 5).
		if (tipo == typeof(Vector2))
		{
			string[] xy = texto.Split(',');
			return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		}
		// Caminar -1, for example, passes -1f to a float parameter.
		return Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture);
	}

	// An active object by name; "nombre#2" is the third of that name.
	public static GameObject Buscar(string nombre)
	{
		// Only active objects in the scene count, never prefabs. Gota#2 skips two Gota objects and
		// returns the third, or null when there are fewer.
		string[] partes = nombre.Split('#');
		return Anfitrion.Escena.Where(g => g.name == partes[0]).Skip(partes.Length > 1 ? int.Parse(partes[1]) : 0).FirstOrDefault();
	}

	/// <summary>
	/// Takes the first active object tagged UI. If there is none, GetComponent is called on null
	/// and throws.
	/// </summary>
	public static AdministradorJuego Ui() { return GameObject.FindGameObjectWithTag("UI").GetComponent<AdministradorJuego>(); }

	/// <summary>
	/// The parent is set before SetActive so that Despertar sees the hierarchy. An object made
	/// inactive gets no Awake until it is activated.
	/// </summary>
	static GameObject Objeto(string nombre, GameObject padre = null, bool activo = true)
	{
		var objeto = new GameObject(nombre);
		if (padre != null) objeto.transform.parent = padre.transform;
		objeto.SetActive(activo);
		return objeto;
	}

	static Text Texto(string nombre, GameObject padre) { return Objeto(nombre, padre).AddComponent<Text>(); }

	static GameObject Camara()
	{
		var camara = Objeto("Camara");
		camara.tag = "MainCamera";
		camara.AddComponent<Camera>();
		camara.AddComponent<ControlCamara>();
		return camara;
	}

	static void Menu()
	{
		Camara();
		var ui = Objeto("UI");
		ui.tag = "UI";
		// AddComponent wakes the script at once, so an Awake would see these fields still unset.
		// Start runs only in the next frame, after Menu has filled them all.
		var a = ui.AddComponent<AdministradorJuego>();
		a.puntosTexto = Texto("puntos", ui);
		a.diaTexto = Texto("dia", ui);
		a.mesTexto = Texto("mes", ui);
		a.horoscopoTexdto = Texto("horoscopo", ui);
		a.powerUpDuracionTexto = Texto("powerUp", ui);
		a.titulo = Objeto("titulo", ui);
		a.pantallaSigno = Objeto("pantallaSigno", ui);
		a.menuDias = Objeto("menuDias", ui, false);
		a.menuMeses = Objeto("menuMeses", ui, false);
		a.botonOKfecha = Objeto("botonOKfecha", ui);
		a.trueno = Objeto("trueno", ui, false);
		a.pantallaPerder = Objeto("pantallaPerder", ui, false);
		a.pantallaCargar = Objeto("pantallaCargar", ui, false);
		a.pantallaGanar = Objeto("pantallaGanar", ui, false);
		a.pantallaListo = Objeto("pantallaListo", ui, false);
		a.gracias = Objeto("gracias", ui, false);
		a.signos = nombresSignos.Select(n => Objeto(n, ui)).ToArray();
		foreach (var signo in a.signos) signo.AddComponent<Image>();
		// Marked as a prefab, it and its children stay out of Escena. They are never updated and
		// never found by Buscar, but Instantiate can still clone them.
		a.estrellaUI = Anfitrion.Prefab(Objeto("estrellaUI", ui));
		a.estrellaUI.AddComponent<Image>();
		ui.AddComponent<NoDestruir>();
		// C# evaluates the left side of an assignment first. So the ActivarPegaso object already
		// exists when Buscar looks for it as pegaso's parent. pegaso starts hidden.
		Objeto("ActivarPegaso").AddComponent<ActivarPegaso>().pegaso = Objeto("pegaso", Buscar("ActivarPegaso"), false);
	}

	static GameObject Con<T>(GameObject objeto) where T : Component
	{
		objeto.AddComponent<T>();
		return objeto;
	}

	static Sprite[] Sprites(string nombre, int cuantos)
	{
		return Enumerable.Range(0, cuantos).Select(i => new Sprite { name = nombre + i }).ToArray();
	}

	static GameObject Plataforma(string nombre)
	{
		// The template carries a collider, a SpriteRenderer, and a Plataforma whose spriteBalnco
		// field is that renderer.
		var plataforma = Con<Collider2D>(Anfitrion.Prefab(Objeto(nombre)));
		plataforma.AddComponent<Plataforma>().spriteBalnco = plataforma.AddComponent<SpriteRenderer>();
		return plataforma;
	}

	// Prototipo and Nivel1. The seed makes every load the same level, with an enemy platform near the player.
	static void Nivel()
	{
		// The seed is set before any object is made. So Random draws in Awake, Start or Update
		// repeat whenever the commands repeat.
		UnityEngine.Random.seed = 14;
		var jugador = Con<Collider2D>(Con<SpriteRenderer>(Con<Rigidbody2D>(Objeto("Jugador"))));
		jugador.tag = "Jugador";
		jugador.AddComponent<Jugador>().skins = Sprites("skin", 12);

		var enemigo = Plataforma("PlataformaEnemigo");
		enemigo.tag = "Enemigo";
		// Instantiate remaps references into the copied hierarchy. Each copy of this enemy gets
		// its own renderer and Sangre child, while proyectil, a prefab outside it, stays shared.
		var e = enemigo.AddComponent<Enemigo>();
		e.sprite = enemigo.GetComponent<SpriteRenderer>();
		e.spriteENemigos = Sprites("enemigo", 3);
		e.duracionEspera = 1;
		e.fuerzaDisparo = 6;
		e.proyectil = Con<Collider2D>(Con<Rigidbody2D>(Anfitrion.Prefab(Objeto("Proyectil"))));
		e.proyectil.tag = "Proyectil";
		e.proyectil.AddComponent<Proyectil>().objetivo = "Jugador";
		e.sangre = Objeto("Sangre", enemigo, false);
		var sangre = e.sangre.AddComponent<Sangre>();
		sangre.trenSangre = Enumerable.Range(0, 6).Select(i => Objeto("Gota", e.sangre)).ToArray();
		sangre.activado = true;
		sangre.cantidad = 3;
		sangre.fuerza = 2;

		var camara = Con<AudioSource>(Con<SigueObjetivo>(Camara()));
		camara.transform.position = new Vector3(0, 0, -10);
		// 44100 samples on one channel at 44100 Hz make a clip of exactly one second.
		AudioClip tono = camara.GetComponent<AudioSource>().clip = AudioClip.Create("tono", 44100, 1, 44100, false);
		// A sine of amplitude 0.5. At 440 Hz the second holds 440 whole cycles, so a looping clip
		// joins without a jump, which a tone such as 440.5 Hz would not.
		tono.SetData(Enumerable.Range(0, 44100).Select(i => 0.5f * Mathf.Sin(2 * Mathf.PI * frecuencia * i / 44100)).ToArray(), 0);
		var onda = camara.AddComponent<COntroladorOnda>();
		onda.numeroObjetos = 24;
		onda.objeto = Con<SpriteRenderer>(Anfitrion.Prefab(Objeto("Onda")));
		onda.objetoPlataforma = Plataforma("Plataforma");
		onda.objetoPlataformaEnemigo = enemigo;
		onda.estrellita = Con<SpriteRenderer>(Con<Collider2D>(Con<Estrellita>(Objeto("Estrella"))));
		onda.jugador = jugador;
		onda.dampTime = 0.5f;
		onda.duracionRetraso = 1;
		onda.factorX = 1.5f;
		onda.velocidad = new Vector2(10, 0.1f);
		onda.corrimiento = new Vector2(2, 0.3f);
		onda.separacionJugador = new Vector3(0, 1, 0);

		var powerUp = Con<Collider2D>(Con<SpriteRenderer>(Objeto("PowerUp")));
		powerUp.transform.position = new Vector3(4, 2, 0);
		var p = powerUp.AddComponent<PowerUp>();
		p.spriteP = Sprites("power", 3);
		p.efectoExplosion = Anfitrion.Prefab(Objeto("Explosion"));

		var pool = Objeto("PoolPuntos");
		// Five inactive labels under PoolPuntos, each with a TextMesh and a TextoPuntos. Mostrar
		// lists only those that are active.
		pool.AddComponent<PoolPuntos>().puntos = Enumerable.Range(0, 5).Select(i => Con<TextoPuntos>(Con<TextMesh>(Objeto("Etiqueta", pool, false)))).ToArray();
	}

	static string Describir(GameObject objeto)
	{
		// The cast to Vector2 drops z, and Vector2.ToString prints two decimals, for example
		// (4.00, 2.00).
		string texto = ((Vector2)objeto.transform.position).ToString();
		if (objeto.rigidbody2D != null) texto += " velocidad " + objeto.rigidbody2D.velocity;
		if (objeto.GetComponent<TextMesh>() != null) texto += " \"" + objeto.GetComponent<TextMesh>().text + "\"";
		if (objeto.GetComponent<PowerUp>() != null) texto += " tipo " + objeto.GetComponent<PowerUp>().tipoPOwerUp + " " + objeto.GetComponent<SpriteRenderer>().sprite.name;
		return texto;
	}

	// What the screen shows.
	static void Mostrar()
	{
		AdministradorJuego a = Ui();
		// Only the UI's active direct children. Screens are the children with neither Text nor
		// Image, so an inactive screen such as pantallaPerder drops from the list.
		var hijos = Anfitrion.Escena.Where(g => g.transform.parent == a.transform).ToList();
		Console.WriteLine("  nivel " + Application.loadedLevelName + "; pantallas: " + string.Join(", ", hijos.Where(g => g.GetComponent<Text>() == null && g.GetComponent<Image>() == null).Select(g => g.name)));
		Console.WriteLine("  textos: " + string.Join("; ", hijos.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.gameObject.name + " " + t.text.Replace("\n", " "))));
		var caen = a.signos.Where(s => s.rigidbody2D != null).ToList();
		// Signs that have a Rigidbody2D are listed as falling, but only while the menu is loaded.
		Console.WriteLine("  signo " + a.signo + " " + nombresSignos[a.signo] + (caen.Count == 0 || Application.loadedLevelName != "menu" ? "" : "; caen grises: " + string.Join(", ", caen.Select(s => s.name + " " + s.rigidbody2D.velocity + " g" + s.rigidbody2D.gravityScale))));
		GameObject pegaso = Buscar("ActivarPegaso");
		if (pegaso != null) Console.WriteLine("  pegaso " + (pegaso.GetComponent<ActivarPegaso>().pegaso.activeSelf ? "visible" : "oculto"));
		GameObject jugador = GameObject.FindGameObjectWithTag("Jugador");
		// The menu has no Jugador, so its output ends here.
		if (jugador == null) return;
		SpriteRenderer skin = jugador.GetComponent<SpriteRenderer>();
		Console.WriteLine("  jugador " + Describir(jugador) + ", skin " + (skin.sprite == null ? "ninguna" : skin.sprite.name));
		COntroladorOnda onda = Camera.main.GetComponent<COntroladorOnda>();
		// Needs a camera tagged MainCamera with a COntroladorOnda whose cubos holds at least one
		// object. The colour shown is that of the first.
		Console.WriteLine("  onda: indiceMayor " + onda.indiceMayor + ", plataformas " + onda.cubos[0].GetComponent<SpriteRenderer>().color + ", pitch " + onda.audio.pitch + ", altura " + onda.amplitudeY + ", estrella " + Describir(onda.estrellita));
		// Copies made by Instantiate carry the (Clone) suffix. PowerUp, Etiqueta and Gota are the
		// scene's own objects and show only while active.
		foreach (var nombre in new[] { "PlataformaEnemigo(Clone)", "Proyectil(Clone)", "PowerUp", "Etiqueta", "Gota" })
		{
			var activos = Anfitrion.Escena.Where(g => g.name == nombre).ToList();
			if (activos.Count > 0) Console.WriteLine("  " + nombre + ": " + string.Join(", ", activos.Select(Describir)));
		}
	}
}
