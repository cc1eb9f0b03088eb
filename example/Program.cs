using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part as Unity would: sets up a scene, calls Start, runs coroutines and prints
/// what stands.
/// </summary>
public static class Program {

	static readonly string[] prefabs = { "Wall", "PathNode", "Start", "Goal" };
	const string marks = "#oSG";

	public static int Main(string[] args) {
		if (args.Length >= 4 && args[0] == "grid") {
			GridController grid = CreateGrid();
			int width, at;
			if (int.TryParse(args[1], out width)) {
				grid.width = width;
				grid.height = int.Parse(args[2]);
				at = 3;
			} else {
				grid.map = ReadMap(File.ReadAllLines(args[1]));
				grid.width = grid.map.width;
				grid.height = grid.map.height;
				grid.createSpaces = args.Length > 4 && args[4] == "spaces";
				at = 2;
			}
			grid.density = float.Parse(args[at], CultureInfo.InvariantCulture);
			int seconds = int.Parse(args[at + 1]);

			CallStart(grid);
			Console.WriteLine("after Start:");
			Console.Write(DrawGrid(grid.width, grid.height));
			for (int second = 1; second <= seconds; second++) {
				RunSecond();
				Console.WriteLine("after second {0}:", second);
				Console.Write(DrawGrid(grid.width, grid.height));
			}
			return 0;
		}

		if (args.Length == 4 && args[0] == "points") {
			int start = int.Parse(args[2]);
			PointGraphController points = CreatePoints(File.ReadAllLines(args[1]), start, int.Parse(args[3]));

			CallStart(points);
			foreach (PointGraphNodeController node in points.nodes) {
				Console.WriteLine("{0} OnDrawGizmos:", node.gameObject.name);
				node.OnDrawGizmos();
			}
			Console.WriteLine("{0} OnDrawGizmos:", points.gameObject.name);
			points.OnDrawGizmos();
			Console.WriteLine("{0} OnDrawGizmosSelected:", points.nodes[start].gameObject.name);
			points.nodes[start].OnDrawGizmosSelected();
			return 0;
		}

		Console.Error.WriteLine("usage: grid WIDTH HEIGHT DENSITY SECONDS | grid MAPFILE DENSITY SECONDS [spaces] | points WAYPOINTS START GOAL");
		return 2;
	}

	/// <summary>
	/// A GridController on a new GameObject, with blank placeholder prefabs.
	/// </summary>
	public static GridController CreateGrid() {
		GridController grid = new GameObject("Grid").AddComponent<GridController>();
		grid.wallPrefab = new GameObject(prefabs[0]);
		grid.pathNodePrefab = new GameObject(prefabs[1]);
		grid.startPrefab = new GameObject(prefabs[2]);
		grid.goalPrefab = new GameObject(prefabs[3]);
		return grid;
	}

	/// <summary>
	/// One waypoint a line: x y z, then the 0-based numbers of the waypoints its one-way edges lead
	/// to; each on a GameObject of its own, and a PointGraphController over them all.
	/// </summary>
	public static PointGraphController CreatePoints(string[] lines, int start, int goal) {
		PointGraphNodeController[] nodes = new PointGraphNodeController[lines.Length];
		for (int i = 0; i < lines.Length; i++) {
			nodes[i] = new GameObject("Waypoint " + i).AddComponent<PointGraphNodeController>();
		}
		for (int i = 0; i < lines.Length; i++) {
			string[] words = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			float[] xyz = new float[3];
			for (int axis = 0; axis < 3; axis++) {
				xyz[axis] = float.Parse(words[axis], CultureInfo.InvariantCulture);
			}
			nodes[i].transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
			nodes[i].edges = new PointGraphNodeController[words.Length - 3];
			for (int edge = 0; edge < nodes[i].edges.Length; edge++) {
				nodes[i].edges[edge] = nodes[int.Parse(words[3 + edge])];
			}
		}

		PointGraphController points = new GameObject("Waypoint graph").AddComponent<PointGraphController>();
		points.nodes = nodes;
		points.searchStart = nodes[start];
		points.searchGoal = nodes[goal];
		return points;
	}

	/// <summary>
	/// A text picture, one line a pixel row from y = 0: '#' is a dark pixel, any other character a
	/// light one.
	/// </summary>
	public static Texture2D ReadMap(string[] lines) {
		Texture2D map = new Texture2D(lines[0].Length, lines.Length);
		for (int y = 0; y < map.height; y++) {
			for (int x = 0; x < map.width; x++) {
				float red = lines[y][x] == '#' ? 0 : 1;
				map.SetPixel(x, y, new Color(red, red, red, 1));
			}
		}
		return map;
	}

	/// <summary>
	/// Start is private; one that returns IEnumerator runs as a coroutine.
	/// </summary>
	public static void CallStart(MonoBehaviour behaviour) {
		MethodInfo start = behaviour.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic);
		IEnumerator routine = start.Invoke(behaviour, null) as IEnumerator;
		if (routine != null) {
			behaviour.StartCoroutine(routine);
		}
	}

	/// <summary>
	/// Lets one second pass and resumes each kept coroutine whose WaitForSeconds has run out.
	/// </summary>
	public static void RunSecond() {
		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
			foreach (Coroutine coroutine in behaviour.coroutines.ToArray()) {
				WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
				coroutine.waited += 1;
				if (wait != null && coroutine.waited >= wait.seconds && !coroutine.Resume()) {
					behaviour.coroutines.Remove(coroutine);
				}
			}
		}
	}

	/// <summary>
	/// One line a row of world z, from the clones that stand in the scene; an arrow shows over a
	/// path marker.
	/// </summary>
	public static string DrawGrid(int width, int height) {
		char[][] rows = new char[height][];
		for (int z = 0; z < height; z++) {
			rows[z] = new string('.', width).ToCharArray();
		}
		foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>()) {
			int kind = Array.IndexOf(prefabs, gameObject.name.Replace("(Clone)", ""));
			int x = (int)Math.Round(gameObject.transform.position.x);
			int z = (int)Math.Round(gameObject.transform.position.z);
			if (kind >= 0 && gameObject.name.EndsWith("(Clone)") && x >= 0 && z >= 0 && x < width && z < height
				&& marks.IndexOf(rows[z][x]) < kind) {
				rows[z][x] = marks[kind];
			}
		}
		StringBuilder text = new StringBuilder();
		foreach (char[] row in rows) {
			text.AppendLine(new string(row));
		}
		return text.ToString();
	}
}
