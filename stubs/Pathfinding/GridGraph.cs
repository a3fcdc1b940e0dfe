// Stand-in for the A* Pathfinding Project's NavGraph and GridGraph: square cells, blocked flags, 8-neighbour A*.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
    public class NavGraph {
    }

    public class GridGraph : NavGraph {
        // Cells along x and z, the side of one cell, and the centre of the whole grid.
        public int width = 20;
        public int depth = 20;
        public float nodeSize = 1;
        public Vector3 center;
        // One flag per cell, index z * width + x; filled by AstarPath.Scan.
        public bool[] blocked = new bool[0];

        public Vector3 CellCentre(int x, int z) {
            return center + new Vector3((x + 0.5f - width * 0.5f) * nodeSize, 0, (z + 0.5f - depth * 0.5f) * nodeSize);
        }

        // Points outside the grid go to the nearest edge cell.
        int CellOf(Vector3 p) {
            int x = Math.Clamp((int)Math.Floor((p.x - center.x) / nodeSize + width * 0.5f), 0, width - 1);
            int z = Math.Clamp((int)Math.Floor((p.z - center.z) / nodeSize + depth * 0.5f), 0, depth - 1);
            return z * width + x;
        }

        bool Walkable(int x, int z) {
            return x >= 0 && z >= 0 && x < width && z < depth && !blocked[z * width + x];
        }

        // Octile distance in tenths of a cell: straight steps cost 10, diagonal ones 14.
        int Estimate(int a, int b) {
            int dx = Math.Abs(a % width - b % width), dz = Math.Abs(a / width - b / width);
            return 10 * Math.Max(dx, dz) + 4 * Math.Min(dx, dz);
        }

        /// <summary>
        /// A* from the cell of start to the cell of end. Returns the cell centres of the shortest
        /// way, or no points when either cell is blocked or the end can't be reached. A diagonal
        /// step is taken only when both cells beside it are free, so the way never cuts a corner.
        /// </summary>
        public List<Vector3> Search(Vector3 start, Vector3 end) {
            List<Vector3> points = new List<Vector3>();
            int s = CellOf(start), e = CellOf(end);
            if (blocked[s] || blocked[e]) {
                return points;
            }
            int[] cost = new int[width * depth];
            int[] from = new int[width * depth];
            for (int i = 0; i < cost.Length; i++) {
                cost[i] = int.MaxValue;
            }
            cost[s] = 0;
            PriorityQueue<int, int> open = new PriorityQueue<int, int>();
            open.Enqueue(s, Estimate(s, e));
            while (open.TryDequeue(out int c, out int f)) {
                if (c == e) {
                    for (int i = e; ; i = from[i]) {
                        points.Insert(0, CellCentre(i % width, i / width));
                        if (i == s) {
                            return points;
                        }
                    }
                }
                // A cell queued again with a lower cost leaves its older entry stale.
                if (f > cost[c] + Estimate(c, e)) {
                    continue;
                }
                int cx = c % width, cz = c / width;
                for (int dx = -1; dx <= 1; dx++) {
                    for (int dz = -1; dz <= 1; dz++) {
                        if ((dx == 0 && dz == 0) || !Walkable(cx + dx, cz + dz)) {
                            continue;
                        }
                        if (dx != 0 && dz != 0 && (!Walkable(cx + dx, cz) || !Walkable(cx, cz + dz))) {
                            continue;
                        }
                        int next = (cz + dz) * width + cx + dx;
                        int g = cost[c] + (dx != 0 && dz != 0 ? 14 : 10);
                        if (g < cost[next]) {
                            cost[next] = g;
                            from[next] = c;
                            open.Enqueue(next, g + Estimate(next, e));
                        }
                    }
                }
            }
            return points;
        }
    }
}
