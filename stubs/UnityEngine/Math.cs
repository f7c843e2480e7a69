//Stand-in for the Unity engine: vectors, colours and the maths that the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float a_x, float a_y)
		{
			x = a_x;
			y = a_y;
		}

		public static implicit operator Vector3(Vector2 a_v) { return new Vector3(a_v.x, a_v.y, 0); }
		public static implicit operator Vector2(Vector3 a_v) { return new Vector2(a_v.x, a_v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float a_x, float a_y, float a_z)
		{
			x = a_x;
			y = a_y;
			z = a_z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized { get { return magnitude > 0.00001f ? this / magnitude : zero; } }

		public static Vector3 operator +(Vector3 a_a, Vector3 a_b) { return new Vector3(a_a.x + a_b.x, a_a.y + a_b.y, a_a.z + a_b.z); }
		public static Vector3 operator -(Vector3 a_a, Vector3 a_b) { return new Vector3(a_a.x - a_b.x, a_a.y - a_b.y, a_a.z - a_b.z); }
		public static Vector3 operator *(Vector3 a_v, float a_f) { return new Vector3(a_v.x * a_f, a_v.y * a_f, a_v.z * a_f); }
		public static Vector3 operator /(Vector3 a_v, float a_f) { return new Vector3(a_v.x / a_f, a_v.y / a_f, a_v.z / a_f); }

		//a_t is clamped to 0..1
		public static Vector3 Lerp(Vector3 a_from, Vector3 a_to, float a_t)
		{
			return a_from + (a_to - a_from) * Math.Clamp(a_t, 0f, 1f);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float a_r, float a_g, float a_b, float a_a)
		{
			r = a_r;
			g = a_g;
			b = a_b;
			a = a_a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Abs(float a_f) { return Math.Abs(a_f); }
		public static float Sin(float a_f) { return MathF.Sin(a_f); }
	}

	public static class Random
	{
		private static System.Random s_random = new System.Random();

		//a_max is exclusive
		public static int Range(int a_min, int a_max) { return s_random.Next(a_min, a_max); }
		/// <summary>
		/// In this stub the result never reaches a_max, because NextDouble stays below 1. Unity's
		/// float Range includes both ends.
		/// </summary>
		public static float Range(float a_min, float a_max) { return a_min + (float)s_random.NextDouble() * (a_max - a_min); }
	}
}
