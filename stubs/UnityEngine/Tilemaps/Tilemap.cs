// Stand-in for the Unity engine's tilemaps (UnityEngine.Tilemaps): cells of one local unit under the tilemap's
// transform (a scaled parent gives the grid's cell size); a TilemapCollider2D makes each set cell solid.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public abstract class TileBase : ScriptableObject { }

    public class Tilemap : Behaviour
    {
        internal readonly Dictionary<Vector3Int, TileBase> cells = new Dictionary<Vector3Int, TileBase>();
        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) cells.Remove(position);
            else cells[position] = tile;
        }
        internal bool HasTile(Vector3Int position) => cells.ContainsKey(position);
        public void ClearAllTiles() => cells.Clear();
        internal Vector3Int WorldToCell(Vector3 world)
        {
            Vector3 p = transform.InverseTransformPoint(world);
            return new Vector3Int(Mathf.FloorToInt(p.x), Mathf.FloorToInt(p.y), 0);
        }
        internal Vector3 CellToWorld(Vector3Int cell) => transform.TransformPoint(cell);
    }

    public class TilemapCollider2D : Collider2D
    {
        /// <summary>
        /// Every set cell is solid here regardless of the tile's collider type, which Unity's
        /// TilemapCollider2D consults.
        /// </summary>
        internal override IEnumerable<(Vector2 min, Vector2 max)> Boxes(Vector2 shift, Vector2 areaMin, Vector2 areaMax)
        {
            Tilemap map = GetComponent<Tilemap>();
            if (map == null) yield break;
            Vector3Int a = map.WorldToCell(areaMin), b = map.WorldToCell(areaMax);
            for (int x = Mathf.Min(a.x, b.x); x <= Mathf.Max(a.x, b.x); x++)
                for (int y = Mathf.Min(a.y, b.y); y <= Mathf.Max(a.y, b.y); y++)
                    if (map.HasTile(new Vector3Int(x, y, 0)))
                    {
                        Vector2 p = map.CellToWorld(new Vector3Int(x, y, 0)), q = map.CellToWorld(new Vector3Int(x + 1, y + 1, 0));
                        yield return (Vector2.Min(p, q), Vector2.Max(p, q));
                    }
        }
    }
}
