// Stand-in for the Unity engine: vectors, quaternions (Euler angles applied z, then x, then y,
// as in the engine), Mathf, Color, Rect and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01 (t); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		/// <summary>
		/// Private in this stub, whereas Unity's Quaternion.AngleAxis is public; here only Euler
		/// and FromToRotation can call it.
		/// </summary>
		static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360.0;
			Vector3 a = axis.normalized * (float)Math.Sin (half);
			return new Quaternion (a.x, a.y, a.z, (float)Math.Cos (half));
		}

		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return Euler (euler.x, euler.y, euler.z);
		}

		/// <summary>
		/// The angles that Euler turns back into this rotation, each in 0 to 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get {
				double m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
				double m12 = 2 * (y * z - x * w), m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - y * w);
				double ax = Math.Asin (Math.Max (-1, Math.Min (1, -m12))), ay, az;
				if (Math.Abs (m12) < 0.99999) {
					ay = Math.Atan2 (m02, m22);
					az = Math.Atan2 (m10, m11);
				} else {
					ay = Math.Atan2 (-m20, m00);
					az = 0;
				}
				return new Vector3 (Degrees (ax), Degrees (ay), Degrees (az));
			}
		}

		static float Degrees (double radians)
		{
			double d = radians * 180.0 / Math.PI % 360.0;
			return (float)(d < 0 ? d + 360.0 : d);
		}

		public static Quaternion Inverse (Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion (-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion FromToRotation (Vector3 from, Vector3 to)
		{
			Vector3 f = from.normalized, t = to.normalized;
			Vector3 axis = Vector3.Cross (f, t);
			float dot = Mathf.Clamp (Vector3.Dot (f, t), -1, 1);
			if (axis.magnitude < 1e-6f) {
				if (dot > 0)
					return identity;
				axis = Vector3.Cross (f, Math.Abs (f.x) < 0.9f ? Vector3.right : Vector3.up);
			}
			return AngleAxis ((float)(Math.Acos (dot) * 180.0 / Math.PI), axis);
		}

		/// <summary>
		/// The rotation whose forward is the given direction and whose up leans to world up.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude < 1e-6f)
				return identity;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.magnitude < 1e-6f)
				r = Vector3.right;
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			} else if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			} else if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			} else {
				float s = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
				return new Quaternion ((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
			}
		}

		/// <summary>
		/// Only multiplication is defined. Unity also gives Quaternion == and != with a small
		/// tolerance; here comparisons go through the struct's exact field-by-field Equals.
		/// </summary>
		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }

		/// <summary>
		/// Lerps the short way round the circle, as in the engine.
		/// </summary>
		public static float LerpAngle (float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180)
				delta -= 360;
			return a + delta * Clamp01 (t);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Starts from the fixed seed 0, so every run draws the same numbers, whereas Unity seeds
		/// its generator differently at each launch. The sequence for a given seed also differs
		/// from Unity's.
		/// </summary>
		static System.Random generator = new System.Random (0);

		public static void InitState (int seed)
		{
			generator = new System.Random (seed);
		}

		/// <summary>
		/// The int maximum is excluded.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max > min ? generator.Next (min, max) : min;
		}

		/// <summary>
		/// Both float ends are included.
		/// </summary>
		public static float Range (float min, float max)
		{
			return min + (max - min) * generator.Next (0, (1 << 24) + 1) / (float)(1 << 24);
		}
	}
}
