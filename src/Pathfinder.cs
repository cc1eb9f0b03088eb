/*
 * Runs a best-first search that keeps an open list sorted by past plus estimated cost and a closed
 * list of expanded records. Each loop pops the cheapest open record and stops if it is the goal;
 * otherwise it scores every link and merges the results into the lists. The path is rebuilt by
 * following parent records back from the goal, so it is returned goal first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pathfinder {

    public delegate float CostHeuristics (GraphNode x, GraphNode y);

	
	public CostSorter costSorter;
	public CostHeuristics costHeuristics;
	
	public Pathfinder (CostHeuristics costHeuristics) {
		this.costSorter = new CostSorter();
		this.costHeuristics = costHeuristics;
	}
	
	public List<GraphNode> FindPath (GraphNode start, GraphNode goal) {
        List<GraphNode> path = new List<GraphNode>();

        if (start == null || goal == null) {
			return path;
		}
		
		List<PathNode> open = new List<PathNode>();
		List<PathNode> closed = new List<PathNode>();
		PathNode connectedPath, currentPath;
        PathNode bestMatch;
        GraphNode currentNode;
        bool success = false;

        PathNode startPath = new PathNode(this, start, goal, null, 0);
        PathNode final = null;

		open.Add (startPath);

        int breaker = 0;

        do {
        #region debugging crash prevention
            // After 10000 loops both lists are logged and the loop is left with no final record,
            // which gives an empty path.
            if (++breaker == 10000) {
				Debug.LogError ("Crash!");
				Debug.LogError ("Open list:");
                foreach (PathNode node in open) {
                    Debug.LogError(node.ToString());
                }
				
				Debug.LogError ("Closed list:");
                foreach (PathNode node in closed) {
                    Debug.LogError(node.ToString());
				}
				break;
			}
		#endregion
			
			// An exhausted open list ends the search with no final record, so the returned path is
			// empty when the goal cannot be reached.
			if (open.Count == 0) {
				final = null;
				success = true;
			}
			else {
				// Pop the least cost path.
				currentPath = open[0];
				
				open.Remove (currentPath);
				closed.Add (currentPath);
				currentNode = currentPath.node;
				
				if (currentNode.Equals (goal)) {
					final = currentPath;
					
					success = true;
				}
				else {
					foreach (GraphLink connectedLink in currentNode) {
						connectedPath = new PathNode(this, connectedLink.node, goal, currentPath, currentPath.pastCost + connectedLink.cost);
						// Both lookups use PathNode.Equals, which matches records for the same
						// graph node whatever their costs.
						bestMatch = open.Find (delegate (PathNode other) {
							return other.Equals (connectedPath);
						});
						
						PathNode bestClosedMatch = closed.Find (delegate (PathNode other) {
							return other.Equals (connectedPath);
						});
						
						
						if (bestMatch != null) {
							if (bestMatch.pastCost > connectedPath.pastCost) {
								bestMatch.Copy (connectedPath);
							}
						}
						else if (bestClosedMatch != null) {
							// A closed node reached more cheaply is reopened: its old record is
							// dropped and the new one is queued.
							if (bestClosedMatch.pastCost > connectedPath.pastCost) {
								closed.Remove (bestClosedMatch);
								open.Add (connectedPath);
							}
						}
						else {
							open.Add (connectedPath);
						}
					}
					
					// Sorting once all links are merged keeps open[0] at the lowest total;
					// CostSorter never reports a tie.
					open.Sort(costSorter);
				}
			}
		}
		while (!success);
        
		BuildPath(final, ref path);
        return path;
	}
	
	public void BuildPath (PathNode path, ref List<GraphNode> pathway) {
		while (path != null) {
			pathway.Add(path.node);
			path = path.parent;
		}
	}

    PathNode FindOnList(List<PathNode> list, PathNode node) {
        foreach (PathNode match in list) {
            if (match.Equals(node)) {
                return match;
            }
        }

        return null;
    }

	public class CostSorter : IComparer<PathNode> {
		public int Compare (PathNode x, PathNode y) {
			return x.totalCost < y.totalCost ? -1 : 1;
		}
	}
}
