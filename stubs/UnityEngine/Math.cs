// Stand-in for the engine's (UnityEngine's) math types: vectors, rotations, Mathf, Color, Rect and
// Random, with only the members the game calls. System.Numerics does the sums. Not the engine.
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => Num.Vector3.Distance(Sys, Num.Vector3.Zero);
		public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.Sys + b.Sys);
		public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Sys - b.Sys);
		public static Vector3 operator -(Vector3 a) => From(-a.Sys);
		public static Vector3 operator *(Vector3 a, float f) => From(a.Sys * f);
		public static Vector3 operator *(float f, Vector3 a) => From(a.Sys * f);
		public static Vector3 operator /(Vector3 a, float f) => From(a.Sys / f);
		public static Vector3 Scale(Vector3 a, Vector3 b) => From(a.Sys * b.Sys);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Angle(Vector3 a, Vector3 b)
		{
			float d = a.magnitude * b.magnitude;
			return d < 1e-6f ? 0f : Mathf.Acos(Mathf.Clamp(Num.Vector3.Dot(a.Sys, b.Sys) / d, -1f, 1f)) * Mathf.Rad2Deg;
		}
		internal Num.Vector3 Sys => new Num.Vector3(x, y, z);
		internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		// Z, then X, then Y, as the engine turns its Euler angles.
		public static Quaternion Euler(float x, float y, float z) => From(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public Vector3 eulerAngles => new Vector3(
			Mathf.Repeat(Mathf.Asin(Mathf.Clamp(2 * (w * x - y * z), -1f, 1f)) * Mathf.Rad2Deg, 360f),
			Mathf.Repeat(Mathf.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg, 360f),
			Mathf.Repeat(Mathf.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg, 360f));
		public static Quaternion Inverse(Quaternion q) => From(Num.Quaternion.Inverse(q.Sys));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Num.Quaternion.Slerp(a.Sys, b.Sys, Mathf.Clamp(t, 0f, 1f)));
		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero forward normalizes to NaN here, so the whole rotation comes out NaN, while
			// Unity logs a message and returns identity.
			var f = Num.Vector3.Normalize(forward.Sys);
			var r = Num.Vector3.Cross(Num.Vector3.UnitY, f);
			r = r.LengthSquared() < 1e-8f ? Num.Vector3.UnitX : Num.Vector3.Normalize(r);
			var u = Num.Vector3.Cross(f, r);
			return From(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Sys * b.Sys);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.Sys, q.Sys));
		internal Num.Quaternion Sys => new Num.Quaternion(x, y, z, w);
		static Quaternion From(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / System.Math.PI);
		public static float Abs(float f) => System.Math.Abs(f);
		public static float Acos(float f) => (float)System.Math.Acos(f);
		public static float Asin(float f) => (float)System.Math.Asin(f);
		public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0f, 1f);
		public static int FloorToInt(float f) => (int)System.Math.Floor(f);
		public static float Repeat(float t, float length) => t - (float)System.Math.Floor(t / length) * length;
		public static float PingPong(float t, float length) => length - Abs(Repeat(t, length * 2f) - length);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so every run draws the same numbers, whereas Unity seeds its generator
		/// differently on each start.
		/// </summary>
		internal static System.Random rng = new System.Random(1);
		public static int Range(int min, int max) => rng.Next(min, max);
	}
}
