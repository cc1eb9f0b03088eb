using UnityEngine;

/// <summary>
/// Builds a waypoint graph from the scene's node controllers and draws the found route as spheres.
/// </summary>
public class PointGraphController : MonoBehaviour {

	public PointGraphNodeController[] nodes;
	public PointGraphNodeController searchStart;
	public PointGraphNodeController searchGoal;
	
	private PointGraph graph;
	private PointNode[] pathway;
	
	// Use this for initialization
	void Start () {
		BuildGraph();
		Search ();
	}
	
	/// <summary>
	/// Every node must exist before any edge is added, hence two passes. Edges are one-way; a link
	/// back needs its own entry on the other controller. Empty slots and controllers outside nodes
	/// are skipped.
	/// </summary>
	void BuildGraph() {
		graph = new PointGraph();
		
		foreach (PointGraphNodeController nodeController in nodes) {
			nodeController.graph = graph;
			nodeController.node = new PointNode(nodeController.transform.position);
		}

		foreach (PointGraphNodeController nodeController in nodes) {
			foreach (PointGraphNodeController connected in nodeController.edges) {
				if (connected != null && connected.graph == graph) {
					nodeController.node.Add(connected.node, Vector3.Distance(nodeController.node.point, connected.node.point));
				}
			}
		}
	}
	
	public void Search() {
		pathway = graph.FindPath(searchStart.node, searchGoal.node);
	}
	
	public void OnDrawGizmos() {
        if (pathway == null) {
			return;
		}
        foreach (PointNode node in pathway) {
			Gizmos.DrawSphere(node.point, 0.5f);
		}
	}
}
