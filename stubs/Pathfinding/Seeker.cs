// Stand-in for the A* Pathfinding Project's Seeker: searches AstarPath.active's grid at once and calls back.
using UnityEngine;

namespace Pathfinding {
    public class Seeker : MonoBehaviour {
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback) {
            Path p = new Path();
            p.vectorPath = AstarPath.active.graph.Search(start, end);
            p.CompleteState = p.vectorPath.Count > 0 ? PathCompleteState.Complete : PathCompleteState.Error;
            callback(p);
            return p;
        }
    }
}
