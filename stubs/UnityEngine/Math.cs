// Stand-in for the Unity engine's math types (Vector2, Vector3, Quaternion, Color, Bounds, Mathf,
// Random): only the members the game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		/// <summary>
		/// Leaves a nonzero vector shorter than Unity's 1e-5 epsilon as it is, where Unity sets it
		/// to zero; the same holds for Vector3.
		/// </summary>
		public void Normalize () {
			float m = (float)Math.Sqrt (x * x + y * y);
			if (m > 0) {
				x /= m;
				y /= m;
			}
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public override string ToString () {
			return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ")";
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0) {
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public void Normalize () {
			float m = magnitude;
			if (m > 0) {
				x /= m;
				y /= m;
				z /= m;
			}
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public override string ToString () {
			return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ", " + z.ToString ("F2") + ")";
		}
	}

	/// <summary>
	/// Only carries Euler angles: no script combines rotations.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator + (Color x, Color y) { return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator - (Color x, Color y) { return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static Color operator * (Color x, float d) { return new Color (x.r * d, x.g * d, x.b * d, x.a * d); }

		public override string ToString () {
			return "RGBA(" + r.ToString ("F2") + ", " + g.ToString ("F2") + ", " + b.ToString ("F2") + ", " + a.ToString ("F2") + ")";
		}
	}

	public struct Bounds {
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		public bool Contains (Vector3 p) {
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;

		public static float Abs (float f) { return Math.Abs (f); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		/// <summary>
		/// Math.Clamp throws when min exceeds max, while Unity's Mathf.Clamp returns a value
		/// without throwing.
		/// </summary>
		public static float Clamp (float v, float min, float max) { return Math.Clamp (v, min, max); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp (t, 0, 1);
		}

		public static float SmoothStep (float from, float to, float t) {
			t = Clamp (t, 0, 1);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	/// <summary>
	/// Seeded, so the same input replays the same game.
	/// </summary>
	public static class Random {
		static System.Random random;

		static System.Random Generator { get { return random ?? (random = new System.Random (1)); } }

		/// <summary>
		/// NextDouble never returns 1, so value and float Range here exclude the upper bound that
		/// Unity includes.
		/// </summary>
		public static float value { get { return (float)Generator.NextDouble (); } }

		public static int Range (int min, int max) {
			return max <= min ? min : Generator.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (max - min) * value;
		}
	}
}
