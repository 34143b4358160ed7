// Stand-in for the Unity engine: its value types (vectors, rotations, rectangles, colours) and maths.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// As in Unity, vectors closer than 1e-5 count as equal.
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			float h = degrees * MathF.PI / 360f, s = MathF.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(h));
		}

		// Unity's order: around z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			// A zero direction gives identity, as in Unity, but without the warning that Unity
			// logs.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
			if (r == Vector3.zero) r = new Vector3(1, 0, 0);
			Vector3 u = Vector3.Cross(f, r);
			// The rotation whose columns are right, up and forward.
			float t = r.x + u.y + f.z;
			if (t > 0)
			{
				float s = MathF.Sqrt(t + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z)
			{
				float s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				float s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float k = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / k, (f.y + u.z) / k, k / 4, (r.y - u.x) / k);
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
			if (dot < 0) { to = new Quaternion(-to.x, -to.y, -to.z, -to.w); dot = -dot; }
			float angle = MathF.Acos(MathF.Min(dot, 1f)) * 2f * 180f / MathF.PI;
			if (angle < 1e-3f || maxDegreesDelta >= angle) return to;
			// Spherical interpolation by the part of the angle that may be turned.
			float half = angle * MathF.PI / 360f, t = maxDegreesDelta / angle;
			float a = MathF.Sin((1 - t) * half) / MathF.Sin(half), b = MathF.Sin(t * half) / MathF.Sin(half);
			return new Quaternion(from.x * a + to.x * b, from.y * a + to.y * b, from.z * a + to.z * b, from.w * a + to.w * b);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
	}

	public static class Mathf
	{
		// Adding 0 turns -0 into 0, which prints as "0" as it does in Unity.
		public static float Round(float f) => MathF.Round(f, MidpointRounding.ToEven) + 0f;
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float MoveTowards(float current, float target, float maxDelta) =>
			MathF.Abs(target - current) <= maxDelta ? target : current + MathF.Sign(target - current) * maxDelta;
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;
	}
}
