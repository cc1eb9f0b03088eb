/*
 * Abstract base that keeps graph nodes in a public, insertion-ordered list.
 */
using System.Collections.Generic;

public abstract class Graph {
    public List<GraphNode> nodes = new List<GraphNode>();
    
    protected Graph() { }

    public void Add(GraphNode node) {
        // No duplicate check; a node added twice appears twice.
        nodes.Add(node);
    }

    public void Clear() {
        nodes.Clear();
    }
}
