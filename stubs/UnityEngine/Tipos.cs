// Stands in for the Unity engine (its 4.x API): its value types and static services, only the members
// that src/ uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public Vector2 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }
		public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime)
		{
			float omega = 2f / Math.Max(0.0001f, smoothTime), x = omega * Time.deltaTime;
			float factor = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector2 cambio = current - target, temp = (currentVelocity + cambio * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * factor;
			return target + (cambio + temp) * factor;
		}
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	// Keeps the Euler angles only, which is all that src/ reads back.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3((x % 360 + 360) % 360, (y % 360 + 360) % 360, (z % 360 + 360) % 360) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random generador = new System.Random();
		/// <summary>
		/// Write-only in this stub, while Unity's seed can also be read.
		/// </summary>
		public static int seed { set { generador = new System.Random(value); } }
		// The max is excluded.
		public static int Range(int min, int max) { return generador.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generador.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed at 0.02 s for every frame, while Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime { get; internal set; } = 0.02f;
	}

	public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input
	{
		internal static HashSet<KeyCode> teclas = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return teclas.Contains(key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// As in Unity, the level loads at the start of the next frame.
		public static void LoadLevel(string name) { Anfitrion.pendiente = name; }
		/// <summary>
		/// The operation becomes done all at once, during the next frame's load. Unity's
		/// AsyncOperation also reports progress, which this stub lacks.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return Anfitrion.operacion = new AsyncOperation();
		}
	}

	public class YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
	public class WaitForSeconds : YieldInstruction
	{
		internal float segundos;
		public WaitForSeconds(float seconds) { segundos = seconds; }
	}
}
