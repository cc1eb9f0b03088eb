/*
 * Lets a scene object act as a point-graph node: it lists the controllers it links to and draws
 * those links as gizmos, while the graph controller fills in graph and node at start.
 */
using UnityEngine;

public class PointGraphNodeController : MonoBehaviour {

	public PointGraph graph { get; set; }
	public PointNode node { get; set; }

	public PointGraphNodeController[] edges = new PointGraphNodeController[0];

	public void OnDrawGizmos() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, 0.25f);
		Gizmos.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		foreach (PointGraphNodeController controller in edges) {
			if (controller != null) {
				Gizmos.DrawLine(transform.position, controller.transform.position);
				// The small cube a quarter of the way along the line marks the direction of the
				// one-way link.
				Gizmos.DrawCube(Vector3.Lerp(transform.position, controller.transform.position, 0.25f), Vector3.one * 0.2f);
			}
		}
	}
	
	public void OnDrawGizmosSelected () {
		Gizmos.color = Color.yellow;
		foreach (PointGraphNodeController controller in edges) {
			if (controller != null) {
				Gizmos.DrawLine(transform.position, controller.transform.position);
			}
		}
	}
}
