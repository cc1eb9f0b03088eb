// A plain stand-in for the Unity engine, not Unity: vectors, colours, maths, random numbers and
// textures, with only the members that src/ and example/ call.
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}

		public static float Distance(Vector3 a, Vector3 b) {
			float dX = a.x - b.x, dY = a.y - b.y, dZ = a.z - b.z;
			return Mathf.Sqrt(dX * dX + dY * dY + dZ * dZ);
		}

		/// <summary>
		/// t is clamped to [0, 1].
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = t < 0 ? 0 : t > 1 ? 1 : t;
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	/// <summary>
	/// The stand-in keeps no rotation; identity is the only one there is.
	/// </summary>
	public struct Quaternion {
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color yellow {
			get { return new Color(1, 0.92f, 0.016f, 1); }
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Sqrt(float f) {
			return (float)System.Math.Sqrt(f);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static float value {
			get { return (float)random.NextDouble(); }
		}

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public class Texture2D : Object {
		readonly Color[,] pixels;

		public Texture2D(int width, int height) {
			pixels = new Color[height, width];
		}

		public int width {
			get { return pixels.GetLength(1); }
		}

		public int height {
			get { return pixels.GetLength(0); }
		}

		public Color GetPixel(int x, int y) {
			return pixels[y, x];
		}

		public void SetPixel(int x, int y, Color color) {
			pixels[y, x] = color;
		}
	}
}
