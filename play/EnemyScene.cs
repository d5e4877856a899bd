using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Spawn points of a grass room, from its centre: three in each corner, clear of the walls and of the middle
        /// cross where the player starts and the gates open. LevelManager draws 10 or 11 of these 12.
        /// </summary>
        static readonly Vector2[] SpawnPoints = SpawnCorners(new Vector2(1.35f, 1.65f), new Vector2(1.65f, 1.35f), new Vector2(1.65f, 1.65f));

        static Vector2[] SpawnCorners(params Vector2[] quarter)
        {
            var points = new List<Vector2>();
            foreach (Vector2 p in quarter)
                foreach (Vector2 sign in new[] { new Vector2(1, 1), new Vector2(-1, 1), new Vector2(1, -1), new Vector2(-1, -1) })
                    points.Add(new Vector2(p.x * sign.x, p.y * sign.y));
            return points.ToArray();
        }

        /// <summary>Each grass room spawns its enemies (LevelManager) at the points under its "guai".</summary>
        static partial void BuildEnemies(World w)
        {
            foreach (GameObject room in w.roomList)
            {
                GameObject guai = room.transform.Find("guai").gameObject;
                for (int i = 0; i < SpawnPoints.Length; i++) Make("点" + (i + 1), guai, SpawnPoints[i]);
                Set(room.AddComponent<LevelManager>(), "enemySummonPositions", new List<Transform>());
            }
        }
    }
}
