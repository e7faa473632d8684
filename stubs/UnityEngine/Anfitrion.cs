// Stands in for the Unity engine: the host's side, what the Unity player does for the scripts. It loads
// levels with the builders that the host registers, runs the frames (Awake, Start, Update, coroutines,
// delayed Destroy), reports touches that a physics engine would find, and holds keys down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Anfitrion
	{
		class Corrutina
		{
			public MonoBehaviour dueno;
			public IEnumerator pasos;
			public float hasta;
		}

		const BindingFlags Banderas = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objetos = new List<GameObject>();
		internal static List<Tuple<GameObject, float>> porDestruir = new List<Tuple<GameObject, float>>();
		internal static string pendiente;
		internal static AsyncOperation operacion;
		static List<Corrutina> corrutinas = new List<Corrutina>();
		static Dictionary<string, Action> niveles = new Dictionary<string, Action>();

		// The active objects of the scene, in the order they were made.
		public static List<GameObject> Escena { get { return objetos.Where(g => g.EnEscena && g.activeInHierarchy).ToList(); } }

		public static void Reiniciar()
		{
			foreach (var g in objetos.ToList()) Quitar(g);
			porDestruir.Clear();
			corrutinas.Clear();
			niveles.Clear();
			Input.teclas.Clear();
			pendiente = null;
			operacion = null;
			Application.loadedLevelName = null;
			Time.time = 0;
		}
		public static void RegistrarNivel(string nombre, Action constructor) { niveles[nombre] = constructor; }
		public static GameObject Prefab(GameObject plantilla)
		{
			plantilla.esPrefab = true;
			return plantilla;
		}
		public static void Tecla(KeyCode tecla, bool pulsada)
		{
			if (pulsada) Input.teclas.Add(tecla); else Input.teclas.Remove(tecla);
		}
		// Two objects touch: each side's OnTriggerEnter2D gets the other's collider.
		public static void Tocar(GameObject a, GameObject b)
		{
			// This stub needs only two enabled Collider2D components. Unity reports a trigger
			// touch only when one collider is a trigger and a Rigidbody2D is involved.
			Collider2D colA = a.GetComponent<Collider2D>(), colB = b.GetComponent<Collider2D>();
			if (colA == null || colB == null || !colA.enabled || !colB.enabled) return;
			foreach (var par in new[] { Tuple.Create(a, colB), Tuple.Create(b, colA) })
				foreach (var m in par.Item1.componentes.OfType<MonoBehaviour>().ToList()) Llamar(m, "OnTriggerEnter2D", par.Item2);
		}
		/// <summary>
		/// Counts frames of a fixed 0.02 s, so Esperar(0.5) runs 25 frames, while Unity's frame
		/// times vary.
		/// </summary>
		public static void Esperar(float segundos) { Cuadros((int)Math.Ceiling(segundos / Time.deltaTime - 0.001)); }
		public static void Cuadros(int cuantos)
		{
			for (int i = 0; i < cuantos; i++) Cuadro();
		}
		static void Cuadro()
		{
			Time.time += Time.deltaTime;
			if (pendiente != null) CargarNivel(pendiente);
			List<MonoBehaviour> nuevos;
			while ((nuevos = Activos().Where(m => !m.iniciado).ToList()).Count > 0)
				foreach (var m in nuevos)
					if (!m.iniciado && Vivo(m))
					{
						m.iniciado = true;
						Llamar(m, "Start");
					}
			foreach (var m in Activos()) if (Vivo(m)) Llamar(m, "Update");
			foreach (var c in corrutinas.ToList())
			{
				object espera = c.pasos.Current;
				if (!Vivo(c.dueno)) corrutinas.Remove(c);
				else if (espera is WaitForSeconds ? Time.time >= c.hasta : !(espera is AsyncOperation) || ((AsyncOperation)espera).isDone) Seguir(c);
			}
			foreach (var audio in Escena.SelectMany(g => g.componentes.OfType<AudioSource>())) audio.Avanzar(Time.deltaTime);
			foreach (var p in porDestruir.Where(p => p.Item2 <= Time.time).ToList())
			{
				porDestruir.Remove(p);
				Quitar(p.Item1);
			}
		}
		// Destroys all but what DontDestroyOnLoad keeps, then builds the level.
		public static void CargarNivel(string nombre)
		{
			pendiente = null;
			Action constructor;
			if (!niveles.TryGetValue(nombre, out constructor))
			{
				Console.WriteLine("Level '" + nombre + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var g in objetos.ToList())
			{
				var raiz = g;
				while (raiz.transform.parent != null) raiz = raiz.transform.parent.gameObject;
				if (!raiz.conservar) Quitar(g);
			}
			Application.loadedLevelName = nombre;
			constructor();
			if (operacion != null) operacion.isDone = true;
			operacion = null;
			foreach (var p in porDestruir.Where(p => p.Item2 <= Time.time).ToList()) Quitar(p.Item1);
		}
		/// <summary>
		/// Removal calls no OnDisable or OnDestroy, unlike Unity, which calls OnDestroy on the
		/// scripts of a destroyed object.
		/// </summary>
		static void Quitar(GameObject g)
		{
			if (g.destruido) return;
			g.destruido = true;
			objetos.Remove(g);
			foreach (var hijo in g.transform.hijos.ToList()) Quitar(hijo.gameObject);
		}
		static List<MonoBehaviour> Activos()
		{
			return Escena.SelectMany(g => g.componentes.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
		}
		static bool Vivo(MonoBehaviour m) { return m.gameObject.EnEscena && m.gameObject.activeInHierarchy && m.enabled; }

		internal static void Despertar(GameObject g)
		{
			if (!g.EnEscena || !g.activeInHierarchy) return;
			foreach (var m in g.componentes.OfType<MonoBehaviour>().ToList())
				if (!m.despierto)
				{
					m.despierto = true;
					Llamar(m, "Awake");
				}
			foreach (var hijo in g.transform.hijos.ToList()) Despertar(hijo.gameObject);
		}
		internal static void IniciarCorrutina(MonoBehaviour dueno, IEnumerator pasos)
		{
			var c = new Corrutina { dueno = dueno, pasos = pasos };
			corrutinas.Add(c);
			Seguir(c);
		}
		static void Seguir(Corrutina c)
		{
			if (!c.pasos.MoveNext()) corrutinas.Remove(c);
			else if (c.pasos.Current is WaitForSeconds) c.hasta = Time.time + ((WaitForSeconds)c.pasos.Current).segundos;
		}
		internal static MethodInfo Metodo(MonoBehaviour m, string nombre) { return m.GetType().GetMethod(nombre, Banderas); }
		static void Llamar(MonoBehaviour m, string nombre, params object[] argumentos)
		{
			MethodInfo metodo = Metodo(m, nombre);
			if (metodo != null) Llamar(m, metodo, argumentos.Length == 0 ? null : argumentos);
		}
		// As Unity does, an exception in a script is printed and the frame goes on.
		internal static void Llamar(MonoBehaviour m, MethodInfo metodo, object[] argumentos)
		{
			try
			{
				metodo.Invoke(m, argumentos);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
