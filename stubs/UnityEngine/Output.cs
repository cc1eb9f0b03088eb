// A plain stand-in for the Unity engine, not Unity: the log, and Gizmos in place of the renderer,
// printing one line for each shape drawn.
using System;
using System.Globalization;

namespace UnityEngine {

	public static class Debug {
		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Gizmos {
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius) {
			Draw("sphere", "center {0} radius {1}", center, radius);
		}

		public static void DrawWireSphere(Vector3 center, float radius) {
			Draw("wire sphere", "center {0} radius {1}", center, radius);
		}

		public static void DrawLine(Vector3 from, Vector3 to) {
			Draw("line", "from {0} to {1}", from, to);
		}

		public static void DrawCube(Vector3 center, Vector3 size) {
			Draw("cube", "center {0} size {1}", center, size);
		}

		static void Draw(string shape, string format, object first, object second) {
			Console.WriteLine("{0} {1} {2}", shape, color, string.Format(CultureInfo.InvariantCulture, format, first, second));
		}
	}
}
