// Stand-in for the A* Pathfinding Project (namespace Pathfinding): a Seeker asks AstarPath.active for a path and
// hands the result (a Path) to its callback before StartPath returns, so no search is ever left pending.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        /// <summary>True when there was no scanned grid or no way from the start to the end.</summary>
        public bool error;
        /// <summary>World points: the start, the centres of the grid cells in between, the end.</summary>
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    public class Seeker : MonoBehaviour
    {
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            AstarPath astar = AstarPath.active;
            List<Vector3> points = astar != null ? astar.FindPath(start, end) : null;
            var path = new Path { error = points == null, vectorPath = points ?? new List<Vector3>() };
            if (callback != null) callback(path);
            return path;
        }

        /// <summary>Searches finish inside StartPath, so none is ever pending.</summary>
        public bool IsDone() => true;
    }
}
