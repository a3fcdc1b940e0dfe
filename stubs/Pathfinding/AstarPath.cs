// Stand-in for the A* Pathfinding Project's AstarPath: holds the grid graph, scans it with Physics.Raycast.
using System;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour {
    public static AstarPath active;
    // Called after every scan with the scanned graph.
    public static event Action<NavGraph> OnGraphPostScan;

    // Set its width, depth, nodeSize and center, then Scan() again if Awake already scanned.
    public GridGraph graph = new GridGraph();
    // Rays start this high above each cell centre and reach as far below it.
    public float scanHeight = 50;

    void Awake() {
        active = this;
        Scan();
    }

    /// <summary>
    /// A cell is blocked when a ray cast down through its centre hits a collider.
    /// </summary>
    public void Scan() {
        graph.blocked = new bool[graph.width * graph.depth];
        for (int z = 0; z < graph.depth; z++) {
            for (int x = 0; x < graph.width; x++) {
                graph.blocked[z * graph.width + x] = Physics.Raycast(graph.CellCentre(x, z) + Vector3.up * scanHeight, Vector3.down, 2 * scanHeight);
            }
        }
        if (OnGraphPostScan != null) {
            OnGraphPostScan(graph);
        }
    }
}
