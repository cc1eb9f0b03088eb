/*
 * Builds a grid of walls, either from a texture or at random, and spawns a wall object for each
 * blocked cell. It then searches between two random open cells, once at start and again every
 * second. Each search replaces the previous path markers and moves the start and goal arrows to
 * the ends of the new path. The grid must exist before walls or searches can use it, so Start
 * fills it first.
 */
using UnityEngine;
using System.Collections;

public class GridController : MonoBehaviour {

	public int width;
	public int height;
	public float density;
	public Texture2D map;
	public bool createSpaces;
	
	public GameObject wallPrefab;
	public GameObject startPrefab;
	public GameObject goalPrefab;
	public GameObject pathNodePrefab;
	
	private GridGraph grid;
	private GameObject startArrow;
	private GameObject goalArrow;
	private GameObject pathNodeBase;
	
	IEnumerator Start () {
		if (map != null) {
			ReadMap();
		} else {
			GenerateMap();
		}
		
		GenerateArrows();
		GenerateWalls();
		Search();
		
		yield return StartCoroutine(SearchAgain());
	}

    void ReadMap() {
        if (grid == null) {
            grid = new GridGraph(map.width, map.height);
        }

        for (int y = 0; y < grid.height; y++) {
            for (int x = 0; x < grid.width; x++) {
                // A pixel whose red channel is below one half becomes a wall; texture row y
                // becomes grid row y, which is later placed at world z = y.
                if (map.GetPixel(x, y).r < 0.5f) {
                    grid.map[y, x] = true;
                }
            }
        }

		if (createSpaces) {
			GenerateSpaces();
		}
	}
	
	void GenerateMap() {
		if (grid == null) {
			grid = new GridGraph(width, height);	
		}

		for (int y = 0; y < grid.height; y++) {
			
			for (int x = 0; x < grid.width; x++) {
				
				// A fresh grid is all open, so each cell becomes a wall with probability density;
				// on a grid that is already filled, the flip can also open walls.
				if (Random.value < density) {
					grid.map[y, x] = !grid.map[y,x];
				}
			}
		}
	}
	
	void GenerateSpaces() {
		if (grid == null) {
			grid = new GridGraph(width, height);	
		}

		//Make sure the wall forms a boundary around our randomized dungeon world.
		for (int y = 1; y < grid.height - 1; y++) {
			
			for (int x = 1; x < grid.width - 1; x++) {
				
				if (Random.value < density) {
					grid.map[y,x] = false;
				}
			}
		}
	}
	
	void GenerateArrows() {
		startArrow = (GameObject)Instantiate(startPrefab);
		goalArrow = (GameObject)Instantiate(goalPrefab);
	}
	
	void GenerateWalls() {
		for (int y = 0; y < grid.height; y++) {
			
			for (int x = 0; x < grid.width; x++) {
				
				if (grid.map[y, x]) {
					Instantiate(wallPrefab, new Vector3(x, 0, y), Quaternion.identity);
				}
			}
		}
	}
	
	void GeneratePathNodes(GridNode[] path) {
		if (pathNodeBase != null) {
			Destroy(pathNodeBase);
		}
	
		pathNodeBase = new GameObject();

		// The path arrives goal first, so its last element is the start; on an empty path the
		// arrows stay where they were.
		if (path != null && path.Length > 0) {
			foreach (GridNode node in path) {
				GameObject pathNodeGO = (GameObject)Instantiate(pathNodePrefab);
				
				pathNodeGO.transform.position = new Vector3(node.position.x, 0, node.position.y);
				pathNodeGO.transform.parent = pathNodeBase.transform;
			}
			
			GridNode start = path[path.Length - 1];
			GridNode goal = path[0];
			
			startArrow.transform.position = new Vector3(start.position.x, 0, start.position.y);
			goalArrow.transform.position = new Vector3(goal.position.x, 0, goal.position.y);
		}
	}

	public void Search() {
        int startX, startY, goalX, goalY;

        do {
            // Random.Range with integers excludes its maximum, so for width 10 this picks columns
            // 0 to 8; the loop repeats until it lands on an open cell.
            startX = UnityEngine.Random.Range(0, grid.width - 1);
            startY = UnityEngine.Random.Range(0, grid.height - 1);
        } while (!grid.OutsideObstacle(startX, startY));

        do {
            goalX = UnityEngine.Random.Range(0, grid.width - 1);
            goalY = UnityEngine.Random.Range(0, grid.height - 1);
        } while (!grid.OutsideObstacle(goalX, goalY));
		
		GridNode[] path = grid.FindPath(startX, startY, goalX, goalY);

        GeneratePathNodes(path);
	}
	
	IEnumerator SearchAgain() {
		while (true) {
			yield return new WaitForSeconds(1.0f);
			Search();
		}
	}
}
