/*
 * Tests the grid and waypoint pathfinding, the priority list and node links directly, with no
 * scene or controllers involved. Each test builds its own graph from text rows or hand-made nodes,
 * so no state passes between tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GraphTests {

	/// <summary>
	/// One string a row, the first y = 0; '#' is a wall.
	/// </summary>
	static GridGraph Grid(params string[] rows) {
		// Width comes from the first row and height from the row count; map is indexed [y, x], so
		// a row string fills one y.
		GridGraph grid = new GridGraph(rows[0].Length, rows.Length);
		for (int y = 0; y < rows.Length; y++) {
			for (int x = 0; x < rows[y].Length; x++) {
				grid.map[y, x] = rows[y][x] == '#';
			}
		}
		return grid;
	}

	[Fact]
	public void GridFindPathReturnsCheapestRouteFromGoalBackToStart() {
		GridGraph grid = Grid(
			".....",
			".###.",
			"...#.");

		// Column x = 3 is walled at y = 1 and y = 2, so the route must detour through row y = 0;
		// the returned path lists the goal first.
		GridNode[] path = grid.FindPath(0, 2, 4, 2);

		Assert.Equal("x: 4 y: 2", path[0].ToString());
		Assert.Equal("x: 0 y: 2", path[path.Length - 1].ToString());
		float cost = 0;
		for (int i = 1; i < path.Length; i++) {
			int dX = Math.Abs(path[i].position.x - path[i - 1].position.x);
			int dY = Math.Abs(path[i].position.y - path[i - 1].position.y);
			Assert.True(dX <= 1 && dY <= 1 && dX + dY > 0);
			Assert.True(grid.OutsideObstacle(path[i].position.x, path[i].position.y));
			// A step that changes both x and y is diagonal and costs √2, a straight step 1; the
			// cost is rebuilt from the path itself.
			cost += dX + dY == 2 ? Mathf.Sqrt(2) : 1;
		}
		// Expected route: (0,2) to (0,1), diagonal to (1,0), along to (3,0), diagonal to (4,1),
		// down to (4,2), so 1 + √2 + 2 + √2 + 1, checked to 4 decimal places.
		Assert.Equal(4 + 2 * Mathf.Sqrt(2), cost, 4);
	}

	[Fact]
	public void GridFindPathIsEmptyWithoutRouteOrWithStartOrGoalOnWallOrOffGrid() {
		GridGraph grid = Grid(
			"..#..",
			"..#..");

		// In order: the wall column x = 2 splits the grid, the start is on a wall, the goal is on
		// a wall, the start is left of the grid, and the goal is past the last row.
		Assert.Empty(grid.FindPath(0, 0, 4, 0));
		Assert.Empty(grid.FindPath(2, 0, 0, 0));
		Assert.Empty(grid.FindPath(0, 0, 2, 1));
		Assert.Empty(grid.FindPath(-1, 0, 0, 0));
		Assert.Empty(grid.FindPath(0, 0, 0, 2));
	}

	[Fact]
	public void GridDiagonalStepNeedsAFreeTileBesideIt() {
		// Both tiles beside the diagonal are walls here; in the second grid only (0,1) is a wall,
		// and a length of 2 means a direct diagonal step.
		Assert.Empty(Grid(".#", "#.").FindPath(0, 0, 1, 1));
		Assert.Equal(2, Grid("..", "#.").FindPath(0, 0, 1, 1).Length);
	}

	[Fact]
	public void GridGetNodeIsCachedAndNullForWall() {
		GridGraph grid = Grid(".#");

		Assert.Same(grid.GetNode(0, 0), grid.GetNode(0, 0));
		Assert.Null(grid.GetNode(1, 0));
	}

	[Fact]
	public void PointFindPathTakesCheaperRouteAndFollowsLinksOneWay() {
		PointNode start = new PointNode(new Vector3(0, 0, 0));
		PointNode near = new PointNode(new Vector3(5, 1, 0));
		PointNode far = new PointNode(new Vector3(5, 10, 0));
		PointNode goal = new PointNode(new Vector3(10, 0, 0));
		// The near route costs 2·√26 ≈ 10.2 and the far one 2·√125 ≈ 22.4; far is linked first, so
		// link order cannot be what picks near.
		foreach (PointNode via in new PointNode[] { far, near }) {
			start.Add(via, PointGraph.CostHeuristics(start, via));
			via.Add(goal, PointGraph.CostHeuristics(via, goal));
		}
		PointGraph graph = new PointGraph();

		Assert.Equal(new PointNode[] { goal, near, start }, graph.FindPath(start, goal));
		Assert.Empty(graph.FindPath(goal, start));
	}

	[Fact]
	public void PriorityListDequeuesLowestFirstAndThrowsWhenEmpty() {
		PriorityList<string> list = new PriorityList<string>(StringComparer.Ordinal);
		list.Add("c");
		list.Add("a");
		list.Add("b");

		Assert.Equal("a", list.Dequeue());
		Assert.Equal("b", list.Dequeue());
		Assert.Equal("c", list.Dequeue());
		// Assert.Throws needs exactly Exception, not a subclass.
		Assert.Throws<Exception>(() => list.Dequeue());
	}

	[Fact]
	public void PriorityListFindAndRemoveActOnTheItemGiven() {
		PriorityList<string> list = new PriorityList<string>(StringComparer.Ordinal);
		list.Add("a");
		list.Add("b");

		// A missing item makes Find return null rather than throw.
		Assert.Equal("b", list.Find("b"));
		Assert.Null(list.Find("z"));
		list.Remove("a");
		Assert.Equal("b", list.Dequeue());
		Assert.True(list.IsEmpty);
	}

	[Fact]
	public void GraphNodeRemoveTakesOneLinkAndAnswersFalseForUnlinkedNode() {
		PointNode node = new PointNode(Vector3.one);
		PointNode other = new PointNode(Vector3.one * 2);
		node.Add(other, 1);
		node.Add(other, 1);

		// Two equal links were added, so one Remove leaves one; a node with no link to itself
		// answers false.
		Assert.True(node.Remove(other));
		Assert.Single(node);
		Assert.False(node.Remove(node));
	}

	[Fact]
	public void LazyGraphNodeExpandsLinksOnFirstEnumerationOnly() {
		GridGraph grid = Grid("..");
		GridNode node = grid.GetNode(0, 0);

		Assert.Single(node);
		// This walls off the only neighbour after the first enumeration, and the link count stays
		// at one, so links are built once and then kept.
		grid.map[0, 1] = true;
		Assert.Single(node);
	}
}
