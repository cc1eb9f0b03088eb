/*
 * Runs the controllers through Program's host helpers on the shared static scene, then checks the
 * clones they placed or the gizmo lines they printed. Both the scene list and Console.Out are
 * process-wide, so the tests share a collection and Dispose empties the scene after each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests that touch the static scene or the console; one collection, so they never run together.
/// </summary>
[Collection("Scene")]
public class SceneTests : IDisposable {

	public void Dispose() {
		// FindObjectsOfType returns a new array, so destroying objects during the loop does not
		// disturb it.
		foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>()) {
			Object.Destroy(gameObject);
		}
	}

	static List<GameObject> Clones(string prefab) {
		return new List<GameObject>(Object.FindObjectsOfType<GameObject>()).FindAll(delegate (GameObject gameObject) {
			return gameObject.name == prefab + "(Clone)";
		});
	}

	/// <summary>
	/// Markers stand in the order of the route, goal first; each is a free tile beside the one before.
	/// </summary>
	static List<GameObject> AssertRoute(string[] picture) {
		// The scene is a list and OfType keeps its order, so markers come back in creation order.
		List<GameObject> markers = Clones("PathNode");
		Assert.NotEmpty(markers);
		Assert.Equal(Clones("Goal")[0].transform.position, markers[0].transform.position);
		Assert.Equal(Clones("Start")[0].transform.position, markers[markers.Count - 1].transform.position);
		for (int i = 0; i < markers.Count; i++) {
			Vector3 at = markers[i].transform.position;
			// Pictures are indexed [z][x], since map y lands on world z. A straight step measures
			// 1 and a diagonal ≈ 1.414, both within [1, 1.5].
			Assert.Equal('.', picture[(int)at.z][(int)at.x]);
			if (i > 0) {
				Vector3 before = markers[i - 1].transform.position;
				Assert.InRange(Vector3.Distance(at, before), 1, 1.5f);
			}
		}
		return markers;
	}

	[Fact]
	public void GridControllerPlacesWallsAndReplacesRouteEachSecond() {
		string[] picture = {
			"######",
			"#....#",
			"#.##.#",
			"#....#",
			"######" };
		GridController grid = Program.CreateGrid();
		grid.map = Program.ReadMap(picture);

		Program.CallStart(grid);

		List<string> walls = new List<string>();
		foreach (GameObject wall in Clones("Wall")) {
			walls.Add(wall.transform.position.ToString());
		}
		List<string> dark = new List<string>();
		for (int y = 0; y < picture.Length; y++) {
			for (int x = 0; x < picture[y].Length; x++) {
				if (picture[y][x] == '#') {
					dark.Add(new Vector3(x, 0, y).ToString());
				}
			}
		}
		// The lists are compared in order, so wall clones must appear row by row, as the picture
		// is read.
		Assert.Equal(dark, walls);
		List<GameObject> first = AssertRoute(picture);

		Program.RunSecond();

		List<GameObject> second = AssertRoute(picture);
		// Reference equality: none of the first second's markers may remain.
		Assert.Empty(second.FindAll(first.Contains));
	}

	/// <summary>
	/// Each entry is x y z and then edges. From 0 to 2, the route via 1 costs 2·√17 ≈ 8.2 and the
	/// one via 3 and 4 costs ≈ 16.6. Waypoint 4 leads only to 2, which has no edges, so no route
	/// runs from 4 to 3.
	/// </summary>
	static readonly string[] waypoints = { "0 0 0 1 3", "4 0 1 0 2", "8 0 0", "2 0 6 4", "6 0 6 2" };

	static string[] Drawn(Action draw) {
		TextWriter console = Console.Out;
		StringWriter drawn = new StringWriter();
		Console.SetOut(drawn);
		try {
			draw();
		} finally {
			Console.SetOut(console);
		}
		// Empty entries are dropped, so no output gives an empty array.
		return drawn.ToString().Split(new string[] { drawn.NewLine }, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void PointGraphControllerDrawsShorterRouteAndNothingAgainstOneWayEdges() {
		PointGraphController points = Program.CreatePoints(waypoints, 0, 2);
		Program.CallStart(points);

		string[] spheres = Drawn(points.OnDrawGizmos);
		string[] route = { "(8, 0, 0)", "(4, 0, 1)", "(0, 0, 0)" };
		Assert.Equal(route.Length, spheres.Length);
		for (int i = 0; i < route.Length; i++) {
			Assert.StartsWith("sphere ", spheres[i]);
			Assert.EndsWith(" center " + route[i] + " radius 0.5", spheres[i]);
		}

		PointGraphController gaps = Program.CreatePoints(waypoints, 0, 2);
		// A null edge and a node outside the graph beside the real link to 2 must leave the
		// drawing unchanged.
		gaps.nodes[1].edges = new PointGraphNodeController[] { null, new GameObject("Outside").AddComponent<PointGraphNodeController>(), gaps.nodes[2] };
		Program.CallStart(gaps);
		Assert.Equal(spheres, Drawn(gaps.OnDrawGizmos));

		PointGraphController blocked = Program.CreatePoints(waypoints, 4, 3);
		Program.CallStart(blocked);
		Assert.Empty(Drawn(blocked.OnDrawGizmos));
	}

	[Fact]
	public void PointGraphNodeControllerDrawsWaypointAndEachEdge() {
		PointGraphController points = Program.CreatePoints(waypoints, 0, 2);

		// Start is not called here. Each cube centre lies a quarter of the way along its edge:
		// (4,0,1) + 0.25·((0,0,0) − (4,0,1)) = (3,0,0.75).
		Assert.Equal(new string[] {
			"wire sphere RGBA(1, 1, 1, 1) center (4, 0, 1) radius 0.25",
			"line RGBA(0.5, 0.5, 0.5, 0.5) from (4, 0, 1) to (0, 0, 0)",
			"cube RGBA(0.5, 0.5, 0.5, 0.5) center (3, 0, 0.75) size (0.2, 0.2, 0.2)",
			"line RGBA(0.5, 0.5, 0.5, 0.5) from (4, 0, 1) to (8, 0, 0)",
			"cube RGBA(0.5, 0.5, 0.5, 0.5) center (5, 0, 0.75) size (0.2, 0.2, 0.2)" },
			Drawn(points.nodes[1].OnDrawGizmos));
	}
}
