/*
 * Builds each dungeon floor. DrawMap raises the floor number, stores it in PlayerPrefs, and clears
 * the previous floor's tiles, room objects, dropped items and pooled objects. Every tenth floor
 * activates a boss scene. Other floors get a random-walk room layout; DrawRoom activates prefab
 * rooms and records their cells in _mapPoint, DrawRoad adds corridors, DrawFloor walls them in,
 * DrawGate places gate tiles and DrawDoor enables the portal in the last room. MapScan then
 * rescans the A* pathfinding graph and hides the black screen.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Tilemaps;
using System.Linq;

public class RandomMap : MonoBehaviour
{
    /// <summary>
    /// Current floor number; DrawMap pre-increments it and stores it under the PlayerPrefs key
    /// "LV".
    /// </summary>
    public int Lv { set; get; }

    public enum 地图类型
    {
        草地, 沙漠
    }
    [SerializeField] [Header("初始层数")] private int JLV;
    [SerializeField] private Player player;
    public GameObject Rooms;

    /// <summary>
    /// Tile coordinates of the room centres placed on this floor, spaced distance apart; DrawRoad
    /// looks up neighbours here and DrawGate reads the first mapCount entries.
    /// </summary>
    private List<Vector3Int> _centerPoint;

    /// <summary>
    /// Every occupied cell of the floor: 2 for room interior, 1 for corridor, 0 for wall cells
    /// added by DrawFloor. Add throws on an existing key, so recorded areas must not overlap.
    /// </summary>
    private Dictionary<Vector3Int, int> _mapPoint;

    [Header("单元格大小")]
    public int gridSize;

    [Header("房间横向半径")]
    public int halfx;
    [Header("房间纵向半径")]
    public int halfy;
    [Header("每行房间数")]
    public int mapMaxW;
    [Header("每列房间数")]
    public int mapMaxH;
    [Header("总生成房间数")]
    public int mapCount;
    [Header("房间的间隔距离")]
    public int distance;
    [Header("小地图道路层")]
    public Tilemap roadtilemap;
    [Header("小地图道路图")]
    public TileBase roadfloor;
    [Header("碰撞体地图")]
    public Tilemap tilemap;
    [Header("触发器地图")]
    public Tilemap triggermap;
    [Header("无碰撞体地图")]
    public Tilemap notilemap;
    [Header("现有制作完成房间数")]
    public int num;
    [Header("黑屏")]
    [SerializeField]
    private GameObject Black;

    [Header("地图类型")]
    public 地图类型 type;
    private TileBase floor;

    [Header("现有草地制作完成房间数")]
    public int caoroomnum;
    [Header("现有沙地制作完成房间数")]
    public int sharoomnum;
    [Header("Boss房间父物体")]
    [SerializeField]
    private GameObject Boss;
    [Header("草地板")]
    public TileBase cfloor;
    [Header("沙地板")]
    public TileBase sfloor;
    [Header("上方墙")]
    public TileBase swall;
    [Header("上方墙头草")]
    public TileBase swall_0;
    [Header("下方墙")]
    public TileBase xwall;
    [Header("下方墙头草")]
    public TileBase xwall_0;
    [Header("左方墙")]
    public TileBase lwall;
    [Header("左方墙头草")]
    public TileBase lwall_0;
    [Header("右方墙")]
    public TileBase fwall;
    [Header("右方墙头草")]
    public TileBase fwall_0;
    [Header("左上墙")]
    public TileBase zswall;
    [Header("左上墙头草")]
    public TileBase zswall_0;
    [Header("右上墙")]
    public TileBase yswall;
    [Header("右上墙头草")]
    public TileBase yswall_0;
    [Header("左下墙")]
    public TileBase zxwall;
    [Header("左下墙头草")]
    public TileBase zxwall_0;
    [Header("右下墙")]
    public TileBase yxwall;
    [Header("右下墙头草")]
    public TileBase yxwall_0;
    [Header("左门")]
    public TileBase leftgate;
    [Header("上门")]
    public TileBase upgate;
    [Header("传送门")]
    private GameObject Men;

    /// <summary>
    /// One flag per grass room number 0..caoroomnum, with 1 meaning unused this floor; DrawRoom
    /// never picks index 0.
    /// </summary>
    private List<int > Caoroomnums=new List<int>();
    /// <summary>
    /// Desert room numbers already used on this floor.
    /// </summary>
    private List<int> Sharoomnums = new List<int>();
    private int[,] _roomMap;

    private bool isBossRoom;

    private GameObject room;

    [Header("现有房间类型数量")]
    public int typenum;
    #region 掉落物品的父物体
    /// <summary>
    /// 场景切换后清空掉落物
    /// </summary>
    private void ClearItemCanvas()
    {
        // Destroy takes effect only at the end of the frame, so childCount stays the same during
        // the loop and indexing every child is valid.
        for (int i = 0; i < itemCanvas.childCount; i++)
        {
            Destroy(itemCanvas.GetChild(i).gameObject);
        }
    }
    [SerializeField][Header("掉落物品画布")]private Transform itemCanvas;
    #endregion
    private GameObject froom;

    void Start()
    {
        if (player == null)
        {
            player=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }

        if (itemCanvas==null)//获取掉落物画布
        {
            itemCanvas = GameObject.Find("ItemCanvas").transform;
        }

        _mapPoint = new Dictionary<Vector3Int, int>();
        _centerPoint= new List<Vector3Int>();

        // DrawMap increments Lv before using it, so the first floor built is JLV itself.
        Lv = JLV - 1;
        DrawMap();
    }

    void Update()
    {

    }
    public void DrawMap()
    {
        // Everything from here to the end of DrawMap runs in this one call; only the pathfinding
        // scan, and on normal floors the hiding of Black, wait for MapScan.
        PlayerPrefs.SetInt("LV", ++Lv);
        Black.SetActive(true);
        player.transform.position = new Vector3(0, 0, 0);

        if (Men!=null)
        {
            Men.SetActive(false);
        }

        ClearRoad();
        _mapPoint.Clear();
        _centerPoint.Clear();
        tilemap.ClearAllTiles();
        
        Caoroomnums.Clear();
        Sharoomnums.Clear();

        roadtilemap.ClearAllTiles();

        ClearItemCanvas();//清空掉落物

        GameObjectPool.instance.ClearAll();//清空子弹

        // Switches off the previous floor's rooms: k 1 handles the grass group (Rooms child 2), k
        // 2 the desert group (child 3), and any larger k does nothing.
        for (int k = 1; k <= typenum; k++)
        {
            switch (k)
            {
                case 1:
                    GameObject C = Rooms.transform.GetChild(2).gameObject;
                    for (int l = 0; l < caoroomnum; l++)
                    {
                        //禁用对应类型地图的房间
                        C.transform.GetChild(l).gameObject.SetActive(false);
                    }
                    break;
                case 2:
                    GameObject S=Rooms.transform.GetChild(3).gameObject;
                    for (int l = 0; l < sharoomnum; l++)
                    {
                        //禁用对应类型地图的房间
                        S.transform.GetChild(l).gameObject.SetActive(false);
                    }

                    break;
                
                default:

                    break;
            }

        }
        // Boss floors skip the room layout, so their objects are switched off here on the next
        // DrawMap instead.
        if(isBossRoom)
        {//清除Boss房中的怪物
            Transform bossRoom = Rooms.transform.Find("BossRoom");
            for (int l = 0; l < bossRoom.childCount; l++)
            {
                bossRoom.GetChild(l).gameObject.SetActive(false);
            }
            isBossRoom = false;
        }

        #region 判断是否生成Boss
        // Floors 10, 20 and so on are boss floors; Lv / 10 - 1 picks the boss scene, so floor 10
        // uses child 0 and floor 20 child 1.
        if (Lv % 10 == 0)
        {
            PlayerPrefs.SetInt("StageOfTheGame",2);
            Debug.Log("BBOOOSSS");
            Boss.transform.GetChild(Lv / 10 - 1).gameObject.SetActive(true);//打开对应的场景
            Black.SetActive(false);
            player.传送中 =false;
            isBossRoom = true;
        }
        else
        {
            PlayerPrefs.SetInt("StageOfTheGame",1);

            // Builds caoroomnum + 1 flags set to 1. DrawRoom draws from 1..caoroomnum, so a grass
            // floor needs mapCount no larger than caoroomnum or its selection loop never ends.
            for (int i = 0; i <= caoroomnum; i++)
            {
                Caoroomnums.Add(i);
                Caoroomnums[i] = 1;
            }

            // roomMap is indexed [x, y] and scanned row by row from y 0 upward, so froom ends as
            // the last room visited: the highest row, and within it the highest x.
            var roomMap = GetRoomMap(mapMaxW, mapMaxH, mapCount);
            var k = 1;
            for (int i = 0; i < mapMaxH; i++)
            {
                for (int j = 0; j < mapMaxW; j++)
                {
                    if (roomMap[j, i] == 1)
                    {
                        // Grid cell (j, i) becomes tile coordinates by scaling with distance: with
                        // distance 20, cell (2, 1) is centred at (40, 20).
                        var center = new Vector3Int(j * distance, i * distance, 0);
                        _centerPoint.Add(center);
                        DrawRoom(center.x, center.y);
                        if (k == mapCount)
                        {
                            froom = room;
                        }
                        else
                        {
                            k++;
                        }
                    }
                }
            }

            // Order matters: DrawRoad needs the room cells in _mapPoint to know where corridors
            // start, DrawFloor walls the corridors just added, and DrawGate checks _mapPoint after
            // both.
            DrawRoad();
            DrawFloor();
            DrawGate();

            DrawDoor();
            
        }
        #endregion
        StartCoroutine(MapScan());
    }

    IEnumerator MapScan()
    {
        // Black is hidden and 传送中 cleared only after this delay and the scan, so the player stays
        // in the teleport state until pathfinding matches the new layout.
        yield return new WaitForSeconds(0.1f);

        // 扫描寻路
        AstarPath.FindAstarPath();
        AstarPath.active.Scan();
        Black.SetActive(false);

        player.传送中 = false;
    }

    private void DrawDoor()
    {
        // Men is kept in a field so the next DrawMap can switch the portal off before building the
        // new floor.
        Men = froom.transform.GetChild(5).gameObject;
        Men.SetActive(true);//打开对应的场景
    }
    /// <summary>
    /// 传送方法
    /// </summary>
    public void Transmit()
    {
        // DrawMap runs synchronously, so this overlay is switched on and off within the same call,
        // while the scan and the hiding of Black follow later in MapScan.
        GameObject black = GameObject.Find("Canvas").transform.Find("black").gameObject;
        black.SetActive(true);
        DrawMap();
        black.SetActive(false);
    }

    /// <summary>
    /// Random walk from (0, 0). Each step moves to a neighbouring cell; revisits are allowed, but
    /// only new cells count, and the walk stops once roomCount distinct cells are marked 1.
    /// roomCount above mapW * mapH would never finish.
    /// </summary>
    private int[,] GetRoomMap(int mapW, int mapH, int roomCount)
    {
        var currentPoint = Vector2Int.zero;
        var currentRoomCount = 1;
        var roomMap = new int[mapW, mapH];
        roomMap[currentPoint.x, currentPoint.y] = 1;

        while (currentRoomCount < roomCount)
        {
            currentPoint = GetNextPoint(currentPoint, mapW, mapH);

            if (roomMap[currentPoint.x, currentPoint.y] != 1)
            {
                roomMap[currentPoint.x, currentPoint.y] = 1;
                currentRoomCount++;
            }
        }
        _roomMap = roomMap;
        return roomMap;
    }

    /// <summary>
    /// 随机选下一个点
    /// </summary>
    /// <param name="nowPoint"></param>
    /// <param name="maxW"></param>
    /// <param name="maxH"></param>
    /// <returns></returns>
    private Vector2Int GetNextPoint(Vector2Int nowPoint, int maxW, int maxH)
    {
        // Redraws the direction until the result lies within 0..maxW-1 and 0..maxH-1; from (0, 0)
        // a left or down step is rejected and drawn again.
        Vector2Int result;

        do
        {
            result = nowPoint;

            // Range(0, 4) yields 0..3, so the default branch is the downward step.
            switch (Random.Range(0, 4))
            {
                //右
                case 0:
                    {
                        result.x += 1;
                    }
                    break;

                //上
                case 1:
                    {
                        result.y += 1;
                    }
                    break;

                //左
                case 2:
                    {
                        result.x -= 1;
                    }
                    break;

                default:
                    {
                        result.y -= 1;
                    }
                    break;
            }
           
        }
        while (result.x < 0 || result.y < 0 || result.x >= maxW || result.y >= maxH);
        return result;
    }

    private void DrawRoom(int roomX, int roomY)
    {
      switch (type)
        {
            case 地图类型.草地:
                //生成草地房间板
                int n;
                do
                {
                    // Redraws until it hits an unused grass room; the range 1..Count-1 never
                    // yields flag 0.
                    n = UnityEngine.Random.Range(1, Caoroomnums.Count);
                } while (Caoroomnums[n] != 1);
                Caoroomnums[n] = 0;
                room = Rooms.transform.GetChild(2).Find(string.Format("{0}", n)).gameObject;
                room.SetActive(true);
                // Integer division happens before the 1.6 scale: centre x 40 gives 40 / 5 = 8 and
                // position 12.8, and 42 also gives 8.
                room.transform.position = new Vector2((roomX / 5) * 1.6f, (roomY / 5) * 1.6f);
                // Records the cells from centre - half to centre + half inclusive as 2, so halfx 3
                // spans 7 columns. Rooms spaced distance apart need distance > 2 * halfx, or Add
                // throws on a shared cell.
                for (int i = roomX - halfx; i < roomX + halfx + 1; i++)
                {
                    for (int j = roomY - halfy; j < roomY + halfy + 1; j++)
                    {
                        _mapPoint.Add(new Vector3Int(i, j, 0), 2);
                    }
                }

                break;
            case 地图类型.沙漠:
                //生成沙地房间板
                int ns;
                do
                {
                    // Picks a desert number in caoroomnum+1..sharoomnum and redraws while it was
                    // used this floor, so this type needs at least mapCount such numbers.
                    ns = Random.Range(caoroomnum+1, sharoomnum+1);
                } while (Sharoomnums.Contains(ns));
                Sharoomnums.Add(ns);
                room = GameObject.Find($"room/Grid{ns}");
                room.SetActive(true);
                room.transform.position = new Vector2(roomX,roomY);
                // The upper bound here is exclusive, so the recorded block is 2 * halfx by 2 *
                // halfy cells.
                for (int i = roomX - halfx; i < roomX + halfx; i++)
                {
                    for (int j = roomY - halfy; j < roomY + halfy; j++)
                    {
                        _mapPoint.Add(new Vector3Int(i, j, 0), 2);
                    }
                }
                break;
        }

    }

    private void DrawRoad()
    {
        switch (type)
        {
            case 地图类型.草地:
                floor=cfloor;
                break;
            case 地图类型.沙漠:
                floor=sfloor;
                break;
        }
        // For each room with a right neighbour exactly distance away, fills the gap between them
        // and skips cells already recorded as room interior. With distance 20 and halfx 3, the
        // corridor covers x+4..x+16.
        foreach (var point in _centerPoint)
        {
            var tryRightPoint = new Vector3Int(point.x + distance, point.y, point.z);//右边房间的中心
            int count = 0;
            if (_centerPoint.Contains(tryRightPoint))//判断右边是否有房间，若有，就生成地板
            {
                for (int i = 1; i < distance; i++)
                {
                    if (_mapPoint.ContainsKey(new Vector3Int(point.x + i, point.y, point.z))!=true)
                    {
                        // The corridor is three tiles wide on the non-collider map (rows y-1..y+1)
                        // while the minimap road marks only the centre row; all three cells are
                        // recorded as 1.
                        notilemap.SetTile(new Vector3Int(point.x + i, point.y, point.z), floor);
                        notilemap.SetTile(new Vector3Int(point.x+i, point.y+1, point.z), floor);
                        notilemap.SetTile(new Vector3Int(point.x + i, point.y-1, point.z), floor);
                        roadtilemap.SetTile(new Vector3Int(point.x + i, point.y, point.z), roadfloor);
                        _mapPoint.Add(new Vector3Int(point.x + i, point.y, point.z), 1);
                        _mapPoint.Add(new Vector3Int(point.x + i, point.y + 1, point.z), 1);
                        _mapPoint.Add(new Vector3Int(point.x + i, point.y - 1, point.z), 1);
                        count++;
                    }
                }
            }
        }
        // Same pass for the room above, with the three-wide strip spread over columns x-1..x+1.
        foreach (var point in _centerPoint)
        {
            var tryAbovePoint = new Vector3Int(point.x, point.y + distance, point.z);//上边房间的中心
            if (_centerPoint.Contains(tryAbovePoint))//判断上边是否有房间，若有，就生成地板
            {
                for (int i = 1; i < distance; i++)
                {
                    if (_mapPoint.ContainsKey(new Vector3Int(point.x, point.y + i, point.z)) !=true)
                    {
                        notilemap.SetTile(new Vector3Int(point.x,point.y + i, point.z), floor);
                        notilemap.SetTile(new Vector3Int(point.x+1,point.y + i, point.z), floor);
                        notilemap.SetTile(new Vector3Int(point.x-1,point.y + i, point.z), floor);
                        roadtilemap.SetTile(new Vector3Int(point.x, point.y + i, point.z), roadfloor);
                        _mapPoint.Add(new Vector3Int(point.x , point.y + i, point.z), 1);
                        _mapPoint.Add(new Vector3Int(point.x + 1, point.y + i, point.z), 1);
                        _mapPoint.Add(new Vector3Int(point.x - 1, point.y + i, point.z), 1);
                    }
                }
            }
        }
    }

    private void DrawFloor()
    {
        var left = new Vector3Int(-1, 0, 0);
        var right = new Vector3Int(1, 0, 0);
        var up = new Vector3Int(0, 1, 0);
        var down = new Vector3Int(0, -1, 0);

        var upLeft = new Vector3Int(-1, 1, 0);
        var upRight = new Vector3Int(1, 1, 0);
        var downLeft = new Vector3Int(-1, -1, 0);
        var downRight = new Vector3Int(1, -1, 0);
        var FList = new List<Vector3Int>();

        // A wall goes on a missing neighbour only when the current cell's value is not 2, so walls
        // outline corridors and room cells get none here.
        foreach (var point in _mapPoint.Keys)
        {

            if (_mapPoint.ContainsKey(point + left) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    tilemap.SetTile(point + left, lwall);
                    FList.Add(point + left);
                }
            }
            if (_mapPoint.ContainsKey(point + right) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    tilemap.SetTile(point + right, fwall);
                    FList.Add(point + right);
                }
            }
            if (_mapPoint.ContainsKey(point + up) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    // Top and bottom walls are two rows thick: the wall tile just outside and its
                    // _0 variant one row further out.
                    tilemap.SetTile(point + up, swall);
                    FList.Add(point + up);
                    var nextRow = new Vector3Int(point.x, point.y + 1, point.z);
                    tilemap.SetTile(nextRow + up, swall_0);
                    FList.Add(nextRow + up);
                }
            }
            if (_mapPoint.ContainsKey(point + down) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    tilemap.SetTile(point + down, xwall);
                    FList.Add(point + down);
                    var nextRow = new Vector3Int(point.x, point.y - 1, point.z);
                    tilemap.SetTile(nextRow + down, xwall_0);
                    FList.Add(nextRow + down);
                }
            }
            // (a || b) != true means neither neighbour exists, so a diagonal corner tile goes only
            // where both the side and the top are open.
            if ((_mapPoint.ContainsKey(point + left) || _mapPoint.ContainsKey(point + up)) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    tilemap.SetTile(point + upLeft, zswall);
                    FList.Add(point + upLeft);
                    var nextRow = new Vector3Int(point.x, point.y + 1, point.z);
                    tilemap.SetTile(nextRow + upLeft, zswall_0);
                    FList.Add(nextRow + upLeft);
                }
            }
            if ((_mapPoint.ContainsKey(point + right) || _mapPoint.ContainsKey(point + up)) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    tilemap.SetTile(point + upRight, yswall);
                    FList.Add(point + upRight);
                    var nextRow = new Vector3Int(point.x, point.y + 1, point.z);
                    tilemap.SetTile(nextRow + upRight, yswall_0);
                    FList.Add(nextRow + upRight);
                }
            }
            if ((_mapPoint.ContainsKey(point + left) || _mapPoint.ContainsKey(point + down)) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    tilemap.SetTile(point + downLeft, zxwall);
                    FList.Add(point + downLeft);
                    var nextRow = new Vector3Int(point.x, point.y - 1, point.z);
                    tilemap.SetTile(nextRow + downLeft, zxwall_0);
                    FList.Add(nextRow + downLeft);
                }
            }
            if ((_mapPoint.ContainsKey(point + right) || _mapPoint.ContainsKey(point + down)) != true)
            {
                _mapPoint.TryGetValue(point, out int cellKind);
                if (cellKind != 2)
                {
                    tilemap.SetTile(point + downRight, yxwall);
                    FList.Add(point + downRight);
                    var nextRow = new Vector3Int(point.x, point.y - 1, point.z);
                    tilemap.SetTile(nextRow + downRight, yxwall_0);
                    FList.Add(nextRow + downRight);
                }
            }
        }
        // New wall cells are collected and added afterwards because changing _mapPoint while
        // enumerating its Keys would throw. Where runs lazily, so a cell listed twice is already
        // present at its second occurrence and is added only once.
        foreach (var value in FList.Where(value => _mapPoint.ContainsKey(value) == false))
        {
            _mapPoint.Add(value, 0);
        }
    }

    private void DrawGate()
    {
        // Each probe sits half plus gridSize from the centre, and a gate tile goes one step back
        // toward the centre only if nothing is recorded at the probe. With centre x 40, halfx 3
        // and gridSize 1, the right probe is 44 and the gate lands on 43.
        for (int i = 0; i < mapCount; i++)
        {
            Vector3Int door1 = new Vector3Int(_centerPoint[i].x + halfx + gridSize, _centerPoint[i].y, 0);
            Vector3Int door2 = new Vector3Int(_centerPoint[i].x - halfx - gridSize, _centerPoint[i].y, 0);
            Vector3Int door3 = new Vector3Int(_centerPoint[i].x, _centerPoint[i].y + halfy + gridSize, 0);
            Vector3Int door4 = new Vector3Int(_centerPoint[i].x, _centerPoint[i].y - halfy - gridSize, 0);

            if (_mapPoint.ContainsKey(door1) != true)
            {
                roadtilemap.SetTile(door1 + new Vector3Int(-1, 0, 0), roadfloor);
                tilemap.SetTile(door1 + new Vector3Int(-1, 0, 0), leftgate);

            }
            if (_mapPoint.ContainsKey(door2) != true)
            {
                // Subtracting (-1, 0, 0) moves one step right, toward the centre, mirroring door1.
                roadtilemap.SetTile(door2 - new Vector3Int(-1, 0, 0), roadfloor);
                tilemap.SetTile(door2 - new Vector3Int(-1, 0, 0), leftgate);
            }
            if (_mapPoint.ContainsKey(door3) != true)
            {
                roadtilemap.SetTile(door3 + new Vector3Int(0, -1, 0), roadfloor);
                tilemap.SetTile(door3 + new Vector3Int(0, -1, 0), upgate);
            }
            if (_mapPoint.ContainsKey(door4) != true)
            {
                roadtilemap.SetTile(door4 - new Vector3Int(0, -1, 0), roadfloor);
                tilemap.SetTile(door4 - new Vector3Int(0, -1, 0), upgate);
            }
        }
    }
    private void ClearRoad()
    {
        // Empties both the collider and the non-collider tilemaps before a new floor is drawn.
        for (int i = 0; i < mapMaxW; i++)
        {
            for (int j = 0; j < mapMaxH; j++)
            {
                tilemap.ClearAllTiles();
                notilemap.ClearAllTiles();
            }
        }
    }
}
