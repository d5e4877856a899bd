// Stand-in for the A* Pathfinding Project (global AstarPath): the scene's one pathfinder. Scan lays a grid of square
// cells over the bounds of the scene's fixed walls (live non-trigger colliders with no Rigidbody2D, tilemap cells
// included) with one free cell of margin; a cell is solid when its centre lies in a wall. FindPath runs an
// 8-neighbour A* over that grid that never cuts the corner of a solid cell.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;

public class AstarPath : MonoBehaviour
{
    static AstarPath found;

    /// <summary>The side of one grid cell in world units.</summary>
    [SerializeField] internal float nodeSize = 0.16f;

    Vector2 origin;
    float size;
    bool[,] solid;

    /// <summary>The AstarPath of the scene, looked up the first time it is asked for.</summary>
    public static AstarPath active
    {
        get
        {
            FindAstarPath();
            return found;
        }
    }

    public static void FindAstarPath()
    {
        if (found == null) found = FindObjectOfType<AstarPath>();
    }

    /// <summary>Records which cells are solid; with no walls in the scene there is no grid (every search fails).</summary>
    public void Scan()
    {
        List<Collider2D> walls = Physics2D.Walls();
        var boxes = walls.SelectMany(Bounds).ToList();
        solid = null;
        if (boxes.Count == 0 || nodeSize <= 0) return;
        size = nodeSize;
        Vector2 min = boxes.Select(b => b.min).Aggregate(Vector2.Min), max = boxes.Select(b => b.max).Aggregate(Vector2.Max);
        origin = min - Vector2.one * size;
        int w = Mathf.CeilToInt((max.x - min.x) / size) + 2, h = Mathf.CeilToInt((max.y - min.y) / size) + 2;
        solid = new bool[w, h];
        for (int x = 0; x < w; x++)
            for (int y = 0; y < h; y++)
            {
                Vector2 p = Centre(x, y);
                solid[x, y] = walls.Any(c => Physics2D.Contains(c, p));
            }
    }

    static IEnumerable<(Vector2 min, Vector2 max)> Bounds(Collider2D c)
    {
        if (!(c is TilemapCollider2D)) return c.Boxes(Vector2.zero, Vector2.zero, Vector2.zero);
        Tilemap map = c.GetComponent<Tilemap>();
        if (map == null) return Enumerable.Empty<(Vector2, Vector2)>();
        return map.cells.Keys.Select(cell =>
        {
            Vector2 p = map.CellToWorld(cell), q = map.CellToWorld(cell + new Vector3Int(1, 1, 0));
            return (Vector2.Min(p, q), Vector2.Max(p, q));
        });
    }

    Vector2 Centre(int x, int y) => origin + new Vector2(x + 0.5f, y + 0.5f) * size;

    bool Inside(int x, int y) => x >= 0 && y >= 0 && x < solid.GetLength(0) && y < solid.GetLength(1);

    bool Open(int x, int y) => Inside(x, y) && !solid[x, y];

    /// <summary>
    /// The world points from start to end: start, the centres of the cells in between, end. The start and end cells
    /// may themselves be solid (a foot at the edge of a wall); null when there is no grid, a point lies off it, or no
    /// way leads through free cells.
    /// </summary>
    internal List<Vector3> FindPath(Vector3 start, Vector3 end)
    {
        if (solid == null) return null;
        int w = solid.GetLength(0);
        int sx = Mathf.FloorToInt((start.x - origin.x) / size), sy = Mathf.FloorToInt((start.y - origin.y) / size);
        int ex = Mathf.FloorToInt((end.x - origin.x) / size), ey = Mathf.FloorToInt((end.y - origin.y) / size);
        if (!Inside(sx, sy) || !Inside(ex, ey)) return null;
        int from = sy * w + sx, to = ey * w + ex;
        var cost = new float[solid.Length];
        var back = new int[solid.Length];
        var closed = new bool[solid.Length];
        System.Array.Fill(cost, float.MaxValue);
        cost[from] = 0;
        var open = new PriorityQueue<int, float>();
        open.Enqueue(from, 0);
        while (open.TryDequeue(out int at, out float _))
        {
            if (at == to) return Points(start, end, back, from, to, w);
            if (closed[at]) continue;
            closed[at] = true;
            int ax = at % w, ay = at / w;
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                {
                    int nx = ax + dx, ny = ay + dy, n = ny * w + nx;
                    if ((dx == 0 && dy == 0) || !Inside(nx, ny) || (solid[nx, ny] && n != to)) continue;
                    if (dx != 0 && dy != 0 && (!Open(nx, ay) || !Open(ax, ny))) continue;
                    float c = cost[at] + (dx != 0 && dy != 0 ? 1.41421356f : 1f);
                    if (cost[n] <= c) continue;
                    cost[n] = c;
                    back[n] = at;
                    int hx = System.Math.Abs(ex - nx), hy = System.Math.Abs(ey - ny);
                    open.Enqueue(n, c + Mathf.Max(hx, hy) + 0.41421356f * Mathf.Min(hx, hy));
                }
        }
        return null;
    }

    List<Vector3> Points(Vector3 start, Vector3 end, int[] back, int from, int to, int w)
    {
        var points = new List<Vector3> { end };
        for (int at = to == from ? from : back[to]; at != from; at = back[at])
        {
            Vector2 c = Centre(at % w, at / w);
            points.Add(new Vector3(c.x, c.y, start.z));
        }
        points.Add(start);
        points.Reverse();
        return points;
    }
}
