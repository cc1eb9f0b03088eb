/*
 * Stores a one-way, weighted list of links for each node and exposes it by enumeration, which is
 * how the pathfinder walks the graph. A link added to one node is not mirrored on the other. The
 * lazy subclass fills its list on first enumeration and then reuses it, so subclasses compute
 * their neighbours at most once per instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public struct GraphLink {
	public GraphNode node;
	public float cost;

    public GraphLink(GraphNode node, float cost) {
        this.node = node;
        this.cost = cost;
    }
}

public abstract class GraphNode : IEnumerable<GraphLink> {
	
	List<GraphLink> links = new List<GraphLink>();

	IEnumerator IEnumerable.GetEnumerator () {
		return GetEnumerator();
	}

	public bool Add (GraphNode node, float distance) {
		links.Add (new GraphLink(node, distance));
		return true;
	}
	
	public bool Remove (GraphNode node) {
		foreach (GraphLink link in links) {
			if (link.node == node) {
				links.Remove (link);
				return true;
			}
		}
		
		return false;
	}
	
	public void Clear () {
		links.Clear();
	}
	
	public virtual IEnumerator<GraphLink> GetEnumerator () {
		foreach (GraphLink edge in links) {
		    yield return edge;
		}
	}
}

public abstract class LazyGraphNode : GraphNode {

    bool expanded = false;

	public abstract void ExpandLinks();
	
	public override IEnumerator<GraphLink> GetEnumerator () {
		if (!expanded) {
			ExpandLinks();
			expanded = true;
		}
		
		return base.GetEnumerator();
	}
}
