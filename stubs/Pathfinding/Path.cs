// Stand-in for the A* Pathfinding Project's Path, its state and callback: the result of one search.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
    public delegate void OnPathDelegate(Path p);

    public enum PathCompleteState { NotCalculated, Error, Complete }

    public class Path {
        // Node centres from the start cell to the end cell; empty when the search failed.
        public List<Vector3> vectorPath = new List<Vector3>();
        public PathCompleteState CompleteState;
    }
}
