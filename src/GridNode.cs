/*
 * Represents one grid cell and, when it is first enumerated, links it to the open cells among the
 * eight around it.
 */
using UnityEngine;

public class GridNode : LazyGraphNode {

	public GridGraph graph = null;
    public int2 position;

    public GridNode(GridGraph graph, int x, int y) {
		this.graph = graph;
        this.position = new int2(x, y);
	}
	
	public override void ExpandLinks() {
		// GetNode returns null for cells that are off the grid or blocked, so each null check
		// below drops that direction; north is y - 1.
		GridNode westNode = graph.GetNode(position.x - 1, position.y);
		GridNode eastNode = graph.GetNode(position.x + 1, position.y);
		GridNode northNode = graph.GetNode(position.x, position.y - 1);
		GridNode southNode = graph.GetNode(position.x, position.y + 1);
		GridNode northWestNode = graph.GetNode(position.x - 1, position.y - 1);
		GridNode northEastNode = graph.GetNode(position.x + 1, position.y - 1);
		GridNode southWestNode = graph.GetNode(position.x - 1, position.y + 1);
		GridNode southEastNode = graph.GetNode(position.x + 1, position.y + 1);
		
		if (westNode != null) Add (westNode, 1.0f);
		if (eastNode != null) Add (eastNode, 1.0f);
		if (northNode != null) Add (northNode, 1.0f);
		if (southNode != null) Add (southNode, 1.0f);
		if (northWestNode != null) {
            // A diagonal is added only if at least one of the two cells beside it is open, at cost
            // √2 ≈ 1.414 against 1 for a straight step; with N and W both walls, NW is skipped,
            // but one open side still lets the path cut the corner.
            if (northNode != null || westNode != null) Add(northWestNode, Mathf.Sqrt(2.0f));
		}
		if (northEastNode != null) {
            if (northNode != null || eastNode != null) Add(northEastNode, Mathf.Sqrt(2.0f));
		}
		if (southWestNode != null) {
            if (southNode != null || westNode != null) Add(southWestNode, Mathf.Sqrt(2.0f));
		}
		if (southEastNode != null) {
            if (southNode != null || eastNode != null) Add(southEastNode, Mathf.Sqrt(2.0f));
		}
	}
	
	public override bool Equals (object obj) {
		GridNode match = obj as GridNode;
		// base.Equals compares references, so two nodes count as equal only when they are the same
		// instance.
		return base.Equals (obj) && position.Equals(match.position);
	}
	
	public override int GetHashCode () {
		return base.GetHashCode();
	}
	
	public override string ToString () {
		return string.Format("x: {0} y: {1}", position.x, position.y);
	}
}
