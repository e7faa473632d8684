// Stands in for the Unity engine (its 4.x API): objects, components and the scene, only the members
// that src/ uses. No physics and no rendering; Anfitrion.cs does the host's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destruido;
		internal virtual bool Destruido { get { return destruido; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool nulaA = (object)a == null || a.Destruido, nulaB = (object)b == null || b.Destruido;
			return nulaA || nulaB ? nulaA && nulaB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var mapa = new Dictionary<Object, Object>();
			// Only a GameObject can be cloned here, while Unity also accepts a component as the
			// original.
			GameObject copia = Clonar((GameObject)original, null, mapa);
			copia.name += "(Clone)";
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			// Public fields are copied; a reference into the original's hierarchy points at the copy's part.
			foreach (var par in mapa)
				if (par.Key is Component && !(par.Key is Transform))
					foreach (var campo in par.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						campo.SetValue(par.Value, Mapear(campo.GetValue(par.Key), mapa));
			Anfitrion.Despertar(copia);
			return copia;
		}
		static GameObject Clonar(GameObject original, Transform padre, Dictionary<Object, Object> mapa)
		{
			var copia = new GameObject(original.name) { tag = original.tag, activo = original.activo };
			copia.transform.parent = padre;
			copia.transform.localPosition = original.transform.localPosition;
			copia.transform.rotation = original.transform.rotation;
			mapa[original] = copia;
			mapa[original.transform] = copia.transform;
			foreach (var c in original.componentes.Skip(1))
			{
				// Later only public fields are copied into this new component. Unity also copies
				// private fields marked SerializeField.
				var nuevo = (Component)Activator.CreateInstance(c.GetType());
				nuevo.gameObject = copia;
				copia.componentes.Add(nuevo);
				mapa[c] = nuevo;
			}
			foreach (var hijo in original.transform.hijos) Clonar(hijo.gameObject, copia.transform, mapa);
			return copia;
		}
		static object Mapear(object valor, Dictionary<Object, Object> mapa)
		{
			Object copia;
			if (valor is Object && mapa.TryGetValue((Object)valor, out copia)) return copia;
			var arreglo = valor as Array;
			if (arreglo == null) return valor;
			arreglo = (Array)arreglo.Clone();
			for (int i = 0; i < arreglo.Length; i++) arreglo.SetValue(Mapear(arreglo.GetValue(i), mapa), i);
			return arreglo;
		}
		public static void Destroy(Object obj, float t = 0)
		{
			// Only a GameObject can be destroyed here: a component passed in throws
			// InvalidCastException. Unity removes just that component.
			Anfitrion.porDestruir.Add(Tuple.Create((GameObject)obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).conservar = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal List<Component> componentes = new List<Component>();
		internal bool activo = true, esPrefab, conservar;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			componentes.Add(transform);
			Anfitrion.objetos.Add(this);
		}
		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy { get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// A prefab and its children stay outside the scene.
		internal bool EnEscena { get { return !destruido && !esPrefab && (transform.parent == null || transform.parent.gameObject.EnEscena); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called here, which Unity would call.
			activo = value;
			Anfitrion.Despertar(this);
		}
		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			componentes.Add(c);
			Anfitrion.Despertar(this);
			return c;
		}
		public T GetComponent<T>() where T : Component
		{
			return componentes.OfType<T>().FirstOrDefault();
		}
		public void SendMessage(string methodName, object value = null)
		{
			bool recibido = false;
			foreach (var m in componentes.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo metodo = Anfitrion.Metodo(m, methodName);
				if (metodo == null) continue;
				recibido = true;
				Anfitrion.Llamar(m, metodo, metodo.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!recibido) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Anfitrion.Escena.FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Destruido { get { return gameObject.destruido; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool despierto, iniciado;

		public void StartCoroutine(string methodName)
		{
			Anfitrion.IniciarCorrutina(this, (System.Collections.IEnumerator)Anfitrion.Metodo(this, methodName).Invoke(this, null));
		}
	}

	public class Transform : Component
	{
		Transform padre;
		internal List<Transform> hijos = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 position
		{
			get { return padre == null ? localPosition : padre.position + localPosition; }
			set { localPosition = padre == null ? value : value - padre.position; }
		}
		// Keeps the world position, as Unity does.
		public Transform parent
		{
			get { return padre; }
			set
			{
				Vector3 p = position;
				if (padre != null) padre.hijos.Remove(this);
				padre = value;
				if (value != null) value.hijos.Add(this);
				position = p;
			}
		}
	}
}
