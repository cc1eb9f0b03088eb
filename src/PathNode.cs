/*
 * Records one search step: the graph node, the record it was reached from, the cost so far, the
 * estimate to the goal and their sum, which is used for ordering. The estimate is computed once,
 * in the constructor.
 */
using UnityEngine;

public class PathNode {

	public Pathfinder pathFinder;
	
	public float pastCost;
	public float futureCost;
	public float totalCost;
	public GraphNode node;
	public PathNode parent;
	
	public PathNode (Pathfinder pathFinder, GraphNode node, GraphNode goal, PathNode parent, float pastCost) {
		this.pathFinder = pathFinder;
		this.node = node;
		this.parent = parent;
		this.pastCost = pastCost;
		this.futureCost = pathFinder.costHeuristics(node, goal);
		this.totalCost = this.pastCost + this.futureCost;
	}
	
	/// <summary>
	/// Takes over another record's route and costs but keeps this record's node; this is used when
	/// a cheaper way to the same node is found.
	/// </summary>
	public void Copy (PathNode other) {
		this.parent = other.parent;
		this.pastCost = other.pastCost;
		this.futureCost = other.futureCost;
		this.totalCost = other.totalCost;
	}
	
	public override bool Equals (object obj) {
		PathNode match = obj as PathNode;
		return base.Equals (obj) || match.node.Equals(this.node);
	}
	
	public override int GetHashCode () {
		return base.GetHashCode();
	}
	
	public override string ToString () {
		string toReturn = string.Empty;
		toReturn += node.ToString() + " ";
		toReturn += "G: " + pastCost + " ";
		toReturn += "H: " + futureCost + " ";
		toReturn += "T: " + totalCost + " ";
		return toReturn;
	}
}
