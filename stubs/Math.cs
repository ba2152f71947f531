// A plain stand-in for the Unity engine, not the engine itself: vectors, rotations and small values.
using System;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity's Vector3, this one has no == operator and no Dot or Cross.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new (0, 0, 0);
		public static Vector3 up => new (0, 1, 0);
		public static Vector3 right => new (1, 0, 0);
		public static Vector3 forward => new (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new (a.x * f, a.y * f, a.z * f);
		public static Vector3 operator * (float f, Vector3 a) => a * f;
		public float magnitude => (float) Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
		public void Normalize () => this = normalized;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01 (t);
		internal static Vector3 Scale (Vector3 a, Vector3 b) => new (a.x * b.x, a.y * b.y, a.z * b.z);
		internal float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new (v.x, v.y, 0);
	}
	/// <summary>
	/// Unlike Unity's Quaternion, this one has no eulerAngles, so a rotation can only be read as
	/// raw x, y, z, w components.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new (0, 0, 0, 1);
		internal Quaternion Inverse => new (-x, -y, -z, w);
		internal static Quaternion AngleAxis (float angle, Vector3 axis) {
			var a = axis.normalized * (float) Math.Sin (angle * Mathf.Deg2Rad / 2);
			return new (a.x, a.y, a.z, (float) Math.Cos (angle * Mathf.Deg2Rad / 2));
		}
		public static Quaternion Euler (float x, float y, float z) => AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) { var r = q * new Quaternion (v.x, v.y, v.z, 0) * q.Inverse; return new (r.x, r.y, r.z); }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01 (t);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = d < 0 ? -1 : 1, angle = (float) Math.Acos (Math.Min (d * s, 1)), sin = (float) Math.Sin (angle);
			float wa = sin < 1e-5f ? 1 - t : (float) Math.Sin ((1 - t) * angle) / sin, wb = s * (sin < 1e-5f ? t : (float) Math.Sin (t * angle) / sin);
			return new (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}
		public static Quaternion LookRotation (Vector3 f) => Euler ((float) -Math.Atan2 (f.y, Math.Sqrt (f.x * f.x + f.z * f.z)) * Mathf.Rad2Deg, (float) Math.Atan2 (f.x, f.z) * Mathf.Rad2Deg, 0);
	}
	public static class Mathf {
		internal const float Deg2Rad = (float) Math.PI / 180, Rad2Deg = 180 / (float) Math.PI;
		public static float Min (float a, float b) => Math.Min (a, b);
		public static float Max (float a, float b) => Math.Max (a, b);
		public static float Abs (float f) => Math.Abs (f);
		public static float Floor (float f) => (float) Math.Floor (f);
		public static float Round (float f) => (float) Math.Round (f);
		internal static float Clamp01 (float t) => Math.Clamp (t, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
	}
	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color red => new (1, 0, 0);
		public static Color white => new (1, 1, 1);
	}
	public static class Random { static readonly System.Random random = new (); public static int Range (int min, int max) => random.Next (min, max); }
	public static class Debug { public static void Log (object message) => Console.WriteLine (message); }
}
