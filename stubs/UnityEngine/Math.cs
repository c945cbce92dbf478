// A plain stand-in for the Unity engine: the maths types that the game's scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {}
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		// A zero vector stays zero.
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : new Vector3();

		/// <summary>
		/// Unity gives zero for any magnitude up to 1e-5. Here only an exact zero does, so a tiny
		/// vector still scales to length one.
		/// </summary>
		public void Normalize() { this = normalized; }

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	// Kept as Euler angles in degrees, 0 to 360; new Quaternion() reads as no rotation.
	public struct Quaternion {
		private Vector3 angles;

		public Vector3 eulerAngles => angles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { angles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };

		private static float Wrap(float degrees) => ((degrees % 360) + 360) % 360;
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Abs(float f) => Math.Abs(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		// Hue, saturation and value from 0 to 1.
		public static Color HSVToRGB(float h, float s, float v) {
			float channel(float n) {
				float k = (n + h * 6) % 6;
				return v - v * s * Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1));
			}
			return new Color(channel(5), channel(3), channel(1), 1);
		}
	}

	public static class Random {
		private static readonly System.Random source = new System.Random();

		/// <summary>
		/// NextDouble never returns 1. Unity's Random.value can return 1, since its range includes
		/// both ends.
		/// </summary>
		public static float value => (float)source.NextDouble();
	}
}
