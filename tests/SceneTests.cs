using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests that touch the static scene or the console; one collection, so they never run together.
/// </summary>
[Collection("Scene")]
public class SceneTests : IDisposable {

	public void Dispose() {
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
		List<GameObject> markers = Clones("PathNode");
		Assert.NotEmpty(markers);
		Assert.Equal(Clones("Goal")[0].transform.position, markers[0].transform.position);
		Assert.Equal(Clones("Start")[0].transform.position, markers[markers.Count - 1].transform.position);
		for (int i = 0; i < markers.Count; i++) {
			Vector3 at = markers[i].transform.position;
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
		Assert.Equal(dark, walls);
		List<GameObject> first = AssertRoute(picture);

		Program.RunSecond();

		List<GameObject> second = AssertRoute(picture);
		Assert.Empty(second.FindAll(first.Contains));
	}
}
