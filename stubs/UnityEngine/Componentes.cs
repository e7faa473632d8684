// Stands in for the Unity engine (its 4.x API): the built-in components that src/ uses, only their
// called members. Bodies hold a velocity but nothing moves them: no physics is simulated.
using System;
using System.Linq;
using System.Numerics;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1, mass = 1;
		// Force over one fixed step of 0.02 s.
		public void AddForce(Vector2 force) { velocity += force * (0.02f / mass); }
	}

	/// <summary>
	/// Empty in this stub: Unity's Collider2D also has isTrigger, an offset and a shape.
	/// </summary>
	public class Collider2D : Behaviour { }

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			// Unlike Unity, which returns the first enabled camera tagged MainCamera, this ignores
			// the Camera's enabled flag.
			get { return Anfitrion.Escena.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public enum FFTWindow { BlackmanHarris }

	public class AudioClip : Object
	{
		internal float[] datos;
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, datos = new float[lengthSamples * channels], channels = channels, frequency = frequency };
		}
		public bool SetData(float[] data, int offsetSamples)
		{
			int inicio = offsetSamples * channels;
			Array.Copy(data, 0, datos, inicio, Math.Min(data.Length, datos.Length - inicio));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		const int frecuenciaSalida = 48000;
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		double posicion;
		bool sonando;

		public void Play()
		{
			sonando = clip != null;
			posicion = 0;
		}
		internal void Avanzar(float segundos)
		{
			if (!sonando) return;
			posicion += segundos * pitch * clip.frequency;
			int largo = clip.datos.Length / clip.channels;
			if (posicion >= largo)
			{
				if (loop) posicion %= largo; else sonando = false;
			}
		}
		// The spectrum of what plays now: 2N samples read at the pitch's speed, windowed, through an FFT.
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			int n = samples.Length;
			if (n < 64 || n > 8192 || (n & (n - 1)) != 0)
			{
				Console.WriteLine("GetSpectrumData: the length of samples must be a power of two from 64 to 8192.");
				return;
			}
			double[] ventana = Window.BlackmanHarris(2 * n);
			var senal = new Complex[2 * n];
			if (sonando)
			{
				int largo = clip.datos.Length / clip.channels;
				for (int k = 0; k < 2 * n; k++)
					senal[k] = ventana[k] * clip.datos[(int)(posicion + k * pitch * clip.frequency / frecuenciaSalida) % largo * clip.channels + channel];
			}
			Fourier.Forward(senal, FourierOptions.NoScaling);
			for (int k = 0; k < n; k++) samples[k] = (float)(senal[k].Magnitude / n * volume);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}
