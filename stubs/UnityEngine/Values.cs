// Stand-in for the engine's value types and maths helpers: only the members the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => "(" + x + ", " + y + ")";
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		/// <summary>
		/// Equal when within 1e-4 of each other, a wider tolerance than Unity's 1e-5.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-4f;

		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && this == v;

		/// <summary>
		/// Every vector hashes to 0, so hashed collections of them degrade to linear search.
		/// </summary>
		public override int GetHashCode() => 0;

		public override string ToString() => "(" + Math.Round(x, 2) + ", " + Math.Round(y, 2) + ", " + Math.Round(z, 2) + ")";
	}

	/// <summary>A rotation held as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

		public override string ToString() => "RGBA(" + Math.Round(r, 3) + ", " + Math.Round(g, 3) + ", " + Math.Round(b, 3) + ", " + Math.Round(a, 3) + ")";
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));

		static byte Byte(float f) => (byte)Math.Round(Math.Clamp(f, 0, 1) * 255);
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);

		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);

		public static float Abs(float f) => Math.Abs(f);

		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float value => (float)random.NextDouble();

		/// <summary>From min up to but not including max.</summary>
		public static int Range(int min, int max) => min == max ? min : min < max ? random.Next(min, max) : random.Next(max + 1, min + 1);

		/// <summary>
		/// value comes from NextDouble, which is below 1, so max itself is never returned; Unity's
		/// float Range and Random.value include both ends.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}
