/*
 * Searches graphs of free-standing points whose links are set by hand, with straight-line distance
 * between positions as the estimate. PointNode equality is identity, since base.Equals compares
 * references first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointGraph : Graph{

	public PointGraph () {
	}
	
	public PointNode[] FindPath (PointNode start, PointNode goal) {
		Pathfinder pathfinder = new Pathfinder(CostHeuristics);
		
		List<PointNode> path = new List<PointNode>();
		// The result lists the goal first and is empty when no route exists or either end is null.
		foreach (GraphNode node in pathfinder.FindPath(start, goal)) {
			path.Add (node as PointNode);
		}
		
		return path.ToArray();
	}
	
	public static float CostHeuristics (GraphNode x, GraphNode y) {
        return Vector3.Distance((x as PointNode).point, (y as PointNode).point);
	}
}

public class PointNode : GraphNode {
	
	public Vector3 point;

    public PointNode(Vector3 point) {
		this.point = point;
	}

	public override bool Equals (object obj) {
		return base.Equals (obj) && point.Equals ((obj as PointNode).point);
	}
	
	public override int GetHashCode () {
		return base.GetHashCode();
	}
}
