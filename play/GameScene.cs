/*
 * Builds the game scene from code. BuildGame first calls BuildWorld, which makes the camera, the
 * pathfinding and shader objects, the canvases, the player, the shield bar, the grid with its four
 * tilemaps, the Rooms tree and a configured RandomMap, and collects them in a World. The partial
 * builders then run in a fixed order and hang their pieces on that World's objects. Later builders
 * find rooms by child name and by index, so the names and the order of the children made here are
 * part of what they rely on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

namespace Play
{
    /// <summary>The objects of the game scene that later parts of the scene hang their pieces on.</summary>
    class World
    {
        /// <summary>
        /// BuildWorld fills these in, and the partial builders reach the scene through them.
        /// </summary>
        public GameObject player, canvas, itemManager, rooms, grid, camera;
        /// <summary>
        /// The grass rooms in build order, so roomList[k - 1] is the room named k; BuildItems and
        /// BuildEnemies walk it.
        /// </summary>
        public readonly List<GameObject> roomList = new List<GameObject>();
    }

    public static partial class Scenes
    {
        /// <summary>
        /// Layer of every wall tilemap; the player's dash mask is built from it as 1 &lt;&lt; 8 =
        /// 256.
        /// </summary>
        public const int Wall = 8;
        /// <summary>Cells of the map's tilemaps, in world units (RandomMap puts a room at (cell / 5) * 1.6).</summary>
        public const float Cell = 0.32f;
        /// <summary>
        /// HalfRoom 7 puts a grass room's walls at cells -7 to 7 and is also RandomMap's halfx and
        /// halfy; RoomCount is both the number of grass rooms built and caoroomnum.
        /// </summary>
        const int HalfRoom = 7, RoomCount = 5;

        /// <summary>The game scene ("Ceshi", "Anim2d"); firstLevel is RandomMap's JLV.</summary>
        static void BuildGame(int firstLevel)
        {
            // BuildWorld must run first, since every later builder reads the World it returns.
            World w = BuildWorld(firstLevel);
            BuildPlayerControls(w);
            BuildEnemies(w);
            BuildItems(w);
            BuildSkills(w);
            BuildBosses(w);
            BuildTasks(w);
            BuildScenery(w);
        }

        // Each part of the game scene is written in its own file.
        static partial void BuildEnemies(World w);
        static partial void BuildItems(World w);
        static partial void BuildSkills(World w);
        static partial void BuildBosses(World w);
        static partial void BuildTasks(World w);
        static partial void BuildScenery(World w);

        static World BuildWorld(int firstLevel)
        {
            var w = new World();
            w.camera = Make("Main Camera", null, typeof(Camera), typeof(CameraMovement));
            w.camera.tag = "MainCamera";
            w.camera.transform.position = new Vector3(0, 0, -10);
            Make("A*", null, typeof(AstarPath));
            ShadersManager shaders = Make("ShadersManager", null, typeof(ShadersManager)).GetComponent<ShadersManager>();
            shaders.默认 = new Material("默认");
            shaders.受伤 = new Material("受伤");
            shaders.消融 = new Material("消融");

            // black sits under Canvas and is shared: the player gets it as 黑屏 and RandomMap gets
            // it as Black.
            w.canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
            GameObject black = Make("black", w.canvas, typeof(RectTransform), typeof(Image));
            Make("ItemCanvas", null, typeof(RectTransform), typeof(Canvas));
            Make("伤害数字", null, typeof(RectTransform), typeof(Canvas));

            // The player is made before the shield bar, whose PlayerStatus points at its Player.
            w.player = BuildPlayerBody(black);
            GameObject bars = Make("状态栏", w.canvas, typeof(RectTransform), typeof(HPBarManager));
            ShiledBar shieldBar = Make("护盾", bars, typeof(RectTransform), typeof(Animator), typeof(ShiledBar)).GetComponent<ShiledBar>();
            Make("ShiledBar", shieldBar.gameObject, typeof(RectTransform), typeof(Image));
            shieldBar.ShiledNum = Make("护盾值", shieldBar.gameObject, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            shieldBar.PlayerStatus = w.player.GetComponent<Player>();
            shieldBar.ShieldImage = shieldBar.GetComponent<Animator>();

            w.grid = Make("Grid", null);
            // Scaling the grid by Cell makes one tile cell 0.32 world units, so cell 7 lies at
            // 2.24.
            w.grid.transform.localScale = new Vector3(Cell, Cell, 1);
            GameObject walls = Make("tilemap", w.grid, typeof(Tilemap), typeof(TilemapCollider2D));
            // Only this tilemap gets a collider and the Wall layer; the floor, road and trigger
            // tilemaps have no collider.
            walls.layer = Wall;
            GameObject floor = Make("notilemap", w.grid, typeof(Tilemap));
            GameObject road = Make("roadtilemap", w.grid, typeof(Tilemap));
            GameObject trigger = Make("triggermap", w.grid, typeof(Tilemap));

            w.rooms = Make("Rooms", null);
            GameObject bossRoom = Make("BossRoom", w.rooms);
            // Boss rooms start inactive, and their order matters: BuildBosses takes 火焰Boss房 as
            // child 0 and 狼人Boss房 as child 1.
            Make("火焰Boss房", bossRoom).SetActive(false);
            Make("狼人Boss房", bossRoom).SetActive(false);
            Make("room", w.rooms);
            GameObject grass = Make("草地", w.rooms);
            Make("沙地", w.rooms);
            // The grass rooms are named "1" to "5" under 草地.
            for (int i = 1; i <= RoomCount; i++) w.roomList.Add(BuildRoom(grass, i.ToString()));

            w.itemManager = Make("ItemManager", null, typeof(RandomMap));
            RandomMap map = w.itemManager.GetComponent<RandomMap>();
            // ItemCanvas is looked up by name here, so it has to exist and be active before this
            // line runs.
            Set(map, ("JLV", firstLevel), ("player", w.player.GetComponent<Player>()), ("Black", black), ("Boss", bossRoom),
                ("itemCanvas", GameObject.Find("ItemCanvas").transform));
            map.Rooms = w.rooms;
            map.gridSize = 1;
            // Matches the walls that BuildRoom sets at ±7.
            map.halfx = map.halfy = HalfRoom;
            map.mapMaxW = map.mapMaxH = 3;
            map.mapCount = 4;
            map.distance = 20;
            map.caoroomnum = RoomCount;
            map.typenum = 1;
            map.type = RandomMap.地图类型.草地;
            map.tilemap = walls.GetComponent<Tilemap>();
            map.notilemap = floor.GetComponent<Tilemap>();
            map.roadtilemap = road.GetComponent<Tilemap>();
            map.triggermap = trigger.GetComponent<Tilemap>();
            map.roadfloor = new PlainTile("小地图道路");
            map.cfloor = new PlainTile("草地板");
            map.sfloor = new PlainTile("沙地板");
            map.swall = new PlainTile("上方墙");
            map.swall_0 = new PlainTile("上方墙头草");
            map.xwall = new PlainTile("下方墙");
            map.xwall_0 = new PlainTile("下方墙头草");
            map.lwall = new PlainTile("左方墙");
            map.lwall_0 = new PlainTile("左方墙头草");
            map.fwall = new PlainTile("右方墙");
            map.fwall_0 = new PlainTile("右方墙头草");
            map.zswall = new PlainTile("左上墙");
            map.zswall_0 = new PlainTile("左上墙头草");
            map.yswall = new PlainTile("右上墙");
            map.yswall_0 = new PlainTile("右上墙头草");
            map.zxwall = new PlainTile("左下墙");
            map.zxwall_0 = new PlainTile("左下墙头草");
            map.yxwall = new PlainTile("右下墙");
            map.yxwall_0 = new PlainTile("右下墙头草");
            map.leftgate = new PlainTile("左门");
            map.upgate = new PlainTile("上门");
            Set(w.player.GetComponent<Player>(), "rm", map);
            return w;
        }

        /// <summary>The player: tag Player, a foot collider, the status with its wound overlays.</summary>
        static GameObject BuildPlayerBody(GameObject black)
        {
            GameObject go = Make("Player", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
                typeof(Player), typeof(EventManager));
            go.tag = "Player";
            BoxCollider2D foot = go.GetComponent<BoxCollider2D>();
            // The collider covers only the feet: 0.24 by 0.2, centred 0.1 below the origin, the
            // same offset as FootPoint.
            foot.size = new Vector2(0.24f, 0.2f);
            foot.offset = new Vector2(0, -0.1f);
            Make("FootPoint", go, new Vector2(0, -0.1f));
            Make("HitFxPos", go, new Vector2(0, 0.3f));
            GameObject bruise = Make("BruiseShow", go);
            // Both wound overlays start hidden.
            Make("MinorWound", bruise, typeof(SpriteRenderer), typeof(BruiseShow)).SetActive(false);
            Make("SevereWound", bruise, typeof(SpriteRenderer), typeof(BruiseShow)).SetActive(false);
            Player player = go.GetComponent<Player>();
            player.RoleName = "Player";
            // The player starts with 100 HP and 50 shield, each equal to its maximum.
            player.HP = player.MaxHP = 100;
            player.Shield = player.MaxShield = 50;
            player.Damage = 10;
            player.runSpeed = 2;
            player.attackDistance = 0.5f;
            Set(player, ("黑屏", black), ("BruiseShow", bruise.transform));
            return go;
        }

        /// <summary>
        /// A grass room named by its number: its own walls (a gap in the middle of each side, which RandomMap's
        /// gates close where no corridor meets it) and, at child 5, the teleporter that RandomMap opens in the
        /// last room.
        /// </summary>
        static GameObject BuildRoom(GameObject parent, string name)
        {
            GameObject room = Make(name, parent);
            GameObject walls = Make("Walls", room, typeof(Tilemap), typeof(TilemapCollider2D));
            walls.layer = Wall;
            walls.transform.localScale = new Vector3(Cell, Cell, 1);
            Tilemap map = walls.GetComponent<Tilemap>();
            var wall = new PlainTile("房间墙");
            // For each i from -7 to 7, one cell is set on each of the four sides; skipping i = 0
            // leaves the one-cell gap in the middle of each side. Corners are set twice, so 56
            // calls place 52 distinct cells.
            for (int i = -HalfRoom; i <= HalfRoom; i++)
                foreach (var cell in new[] { (i, -HalfRoom), (i, HalfRoom), (-HalfRoom, i), (HalfRoom, i) })
                    if (i != 0) map.SetTile(new Vector3Int(cell.Item1, cell.Item2, 0), wall);
            // Children are made in a fixed order (Walls 0, guai 1, 箱子 2, NPC 3, 石柱 4), which puts
            // 传送门 at index 5; other builders find guai and 箱子 by name.
            Make("guai", room);
            Make("箱子", room);
            Make("NPC", room);
            Make("石柱", room);
            // The teleporter sits 3 cells up and right of the room's centre, 0.96 units on each
            // axis; the chest in ItemScene uses -0.96 and 0.96.
            GameObject door = Make("传送门", room, new Vector2(3 * Cell, 3 * Cell), typeof(BoxCollider2D), typeof(Animator), typeof(传送));
            door.GetComponent<BoxCollider2D>().isTrigger = true;
            door.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
            Make("光", door, typeof(SpriteRenderer));
            // The 传送 clip calls 传送开始 at 0.4 of its 0.5 length.
            Clips.Add(door.GetComponent<Animator>(), "传送", true, 0.5f, (0.4f, "传送开始", null));
            // Both the door and the room start inactive.
            door.SetActive(false);
            room.SetActive(false);
            return room;
        }
    }
}
