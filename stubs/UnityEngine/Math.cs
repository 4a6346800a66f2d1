// Stand-in for the Unity engine (not Unity's code): the value types, Mathf and Random that the
// game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0.00001f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// identity here is the all-zero default quaternion, while Unity's identity is (0, 0, 0,
		/// 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Max(float a, float b) { return a > b ? a : b; }
	}

	/// <summary>
	/// One seeded generator; host/ seeds it.
	/// </summary>
	public static class Random
	{
		static System.Random m_Random = new System.Random(0);

		public static void InitState(int seed) { m_Random = new System.Random(seed); }

		/// <summary>The max is excluded.</summary>
		public static int Range(int min, int max) { return min >= max ? min : m_Random.Next(min, max); }

		/// <summary>
		/// NextDouble stays below 1, so this and value below never return their upper end; Unity's
		/// float Range and Random.value include it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)m_Random.NextDouble() * (max - min); }

		public static float value { get { return (float)m_Random.NextDouble(); } }
	}
}
