/*
 * Holds a grid of blocked and open cells and hands out one cached node per open cell, so repeated
 * lookups return the same instance. Nodes build their links on demand through the same lookup.
 * Paths use straight-line distance as the estimate and come back goal first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridGraph : Graph{
	
	public readonly int width;
	public readonly int height;
	public bool[,] map;

    Dictionary<int2, GridNode> nodeLookUp;
	
	public GridGraph(int width, int height) {
		this.width = width;
		this.height = height;
		this.map = new bool[height, width];
        this.nodeLookUp = new Dictionary<int2, GridNode>();
	}
	
	public bool InsideGrid (int x, int y) {
		return x >= 0 && y >= 0 && x < width && y < height;
	}
	
	public bool OutsideObstacle (int x, int y) {
		return !map[y, x];
	}

    public GridNode GetNode(int x, int y) {
        if (InsideGrid(x, y) && OutsideObstacle(x, y)) {
            int2 lookUp = new int2(x, y);

            // Reusing the cached instance matters because node equality is identity, and links
            // already expanded stay with the node across searches.
            if (nodeLookUp.ContainsKey(lookUp)) {
                return nodeLookUp[lookUp];
            } else {
                GridNode node = new GridNode(this, x, y);
                nodeLookUp[lookUp] = node;
                return node;
            }
        }

        return null;
	}
	
	public GridNode[] FindPath (int startX, int startY, int goalX, int goalY) {
		Pathfinder pathfinder = new Pathfinder(CostHeuristics);
		
		// Coordinates that are off the grid or blocked give null, and the pathfinder answers null
		// with an empty path.
		GridNode start = GetNode(startX, startY);
		GridNode goal = GetNode(goalX, goalY);
		List<GridNode> path = new List<GridNode>();
		foreach (GraphNode node in pathfinder.FindPath(start, goal)) {
			path.Add (node as GridNode);
		}
		
		return path.ToArray();
	}
	
	public static float CostHeuristics (GraphNode x, GraphNode y) {
		GridNode test = (GridNode)x;
		GridNode goal = (GridNode)y;
		int dX = test.position.x - goal.position.x;
		int dY = test.position.y - goal.position.y;
		return Mathf.Sqrt(dX * dX + dY * dY);
	}
}
