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
	static readonly string[] nombresSignos = { "Aquarius", "Pisces", "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn" };

	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Preparar();
		Mostrar();
		string linea;
		while ((linea = Console.ReadLine()) != null)
		{
			if (linea.Trim().Length == 0) continue;
			Console.WriteLine("> " + linea);
			Ejecutar(linea.Trim());
			Mostrar();
		}
	}

	public static void Preparar()
	{
		Anfitrion.Reiniciar();
		Anfitrion.RegistrarNivel("menu", Menu);
		Anfitrion.CargarNivel("menu");
		Anfitrion.Cuadros(1);
	}

	// One command a line: a public method of AdministradorJuego with its argument (a UI button),
	// "enviar OBJETO MENSAJE [valor]" (a message from another object), or "esperar SEGUNDOS".
	public static void Ejecutar(string linea)
	{
		string[] p = linea.Split(' ');
		if (p[0] == "esperar")
		{
			Anfitrion.Esperar(float.Parse(p[1], CultureInfo.InvariantCulture));
			return;
		}
		if (p[0] == "enviar")
		{
			GameObject objeto = Buscar(p[1]);
			if (objeto == null) Console.WriteLine("no hay objeto " + p[1]);
			else objeto.SendMessage(p[2], Argumento(typeof(AdministradorJuego).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).FirstOrDefault(m => m.Name == p[2]), p.Length > 3 ? p[3] : null));
		}
		else
		{
			MethodInfo boton = typeof(AdministradorJuego).GetMethod(p[0]);
			if (boton == null) Console.WriteLine("orden desconocida: " + p[0]);
			else boton.Invoke(Ui(), boton.GetParameters().Length == 0 ? null : new[] { Argumento(boton, p.Length > 1 ? p[1] : null) });
		}
		Anfitrion.Cuadros(1);
	}

	static object Argumento(MethodInfo metodo, string texto)
	{
		if (metodo == null || metodo.GetParameters().Length == 0) return null;
		Type tipo = metodo.GetParameters()[0].ParameterType;
		if (texto == null) return Activator.CreateInstance(tipo);
		if (tipo == typeof(Vector2))
		{
			string[] xy = texto.Split(',');
			return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
		}
		return Convert.ChangeType(texto, tipo, CultureInfo.InvariantCulture);
	}

	// An active object by name; "nombre#2" is the third of that name.
	public static GameObject Buscar(string nombre)
	{
		string[] partes = nombre.Split('#');
		return Anfitrion.Escena.Where(g => g.name == partes[0]).Skip(partes.Length > 1 ? int.Parse(partes[1]) : 0).FirstOrDefault();
	}

	public static AdministradorJuego Ui() { return GameObject.FindGameObjectWithTag("UI").GetComponent<AdministradorJuego>(); }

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
		a.estrellaUI = Anfitrion.Prefab(Objeto("estrellaUI", ui));
		a.estrellaUI.AddComponent<Image>();
		ui.AddComponent<NoDestruir>();
		Objeto("ActivarPegaso").AddComponent<ActivarPegaso>().pegaso = Objeto("pegaso", Buscar("ActivarPegaso"), false);
	}

	// What the screen shows.
	static void Mostrar()
	{
		AdministradorJuego a = Ui();
		var hijos = Anfitrion.Escena.Where(g => g.transform.parent == a.transform).ToList();
		Console.WriteLine("  nivel " + Application.loadedLevelName + "; pantallas: " + string.Join(", ", hijos.Where(g => g.GetComponent<Text>() == null && g.GetComponent<Image>() == null).Select(g => g.name)));
		Console.WriteLine("  textos: " + string.Join("; ", hijos.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.gameObject.name + " " + t.text.Replace("\n", " "))));
		var caen = a.signos.Where(s => s.rigidbody2D != null).ToList();
		Console.WriteLine("  signo " + a.signo + " " + nombresSignos[a.signo] + (caen.Count == 0 ? "" : "; caen grises: " + string.Join(", ", caen.Select(s => s.name + " " + s.rigidbody2D.velocity + " g" + s.rigidbody2D.gravityScale))));
		GameObject pegaso = Buscar("ActivarPegaso");
		if (pegaso != null) Console.WriteLine("  pegaso " + (pegaso.GetComponent<ActivarPegaso>().pegaso.activeSelf ? "visible" : "oculto"));
	}
}
