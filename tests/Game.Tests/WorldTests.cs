/*
 * Tests for level generation and world behaviour: RandomMap's rooms and tilemaps for normal and
 * boss levels, the teleporter chain between levels, teleport points, desert room placement, camera
 * follow, the shield-before-HP damage order with shield regrowth, and death. Rooms are counted
 * among the children of Rooms/草地, and each room's child 5 is the teleporter door that OpenDoors
 * collects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WorldTests : SceneTest
    {
        static Tilemap Map(string name) => GameObject.Find("Grid/" + name).GetComponent<Tilemap>();

        /// <summary>
        /// The 草地 rooms that are switched on for the current level.
        /// </summary>
        static GameObject[] ActiveRooms() => Enumerable.Range(0, Find("Rooms/草地").transform.childCount)
            .Select(i => Find("Rooms/草地").transform.GetChild(i).gameObject).Where(r => r.activeSelf).ToArray();

        [Fact]
        public void GameSceneDrawsTheFirstLevel()
        {
            NewGame();
            Assert.Equal(1, PlayerPrefs.GetInt("LV"));
            Assert.Equal(Vector3.zero, ThePlayer.transform.position);
            Assert.Equal(4, ActiveRooms().Length);
            // Exactly one active room has its child 5, the teleporter door, switched on.
            Assert.Single(ActiveRooms(), r => r.transform.GetChild(5).gameObject.activeSelf);
            Assert.Contains(Map("tilemap").cells.Values, t => t.name == "上方墙");
            Assert.Contains(Map("tilemap").cells.Values, t => t.name == "左门" || t.name == "上门");
            Assert.Contains(Map("notilemap").cells.Values, t => t.name == "草地板");
            // Field reads RandomMap's Black object by name; it must be hidden on a normal level.
            Assert.False(Field<GameObject>(Find("ItemManager").GetComponent<RandomMap>(), "Black").activeSelf);
        }

        [Fact]
        public void EveryTenthLevelOpensTheBossRoomInstead()
        {
            NewGame();
            RandomMap map = Find("ItemManager").GetComponent<RandomMap>();
            // Lv 9 followed by DrawMap gives level 10. That opens the boss room and leaves no 草地
            // room and an empty tilemap. Drawing again returns to a normal level with four rooms.
            map.Lv = 9;
            map.DrawMap();
            Run("frames 10");
            Assert.Equal(10, PlayerPrefs.GetInt("LV"));
            Assert.True(Find("Rooms/BossRoom").transform.GetChild(0).gameObject.activeSelf);
            Assert.Empty(ActiveRooms());
            Assert.Empty(Map("tilemap").cells);
            map.DrawMap();
            Run("frames 10");
            Assert.False(Find("Rooms/BossRoom").transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(4, ActiveRooms().Length);
        }

        static GameObject[] OpenDoors() => Enumerable.Range(0, Find("Rooms/草地").transform.childCount)
            .Select(i => Find("Rooms/草地").transform.GetChild(i).GetChild(5).gameObject).Where(d => d.activeSelf).ToArray();

        [Fact]
        public void TeleporterDrawsTheNextLevelWithOnlyItsOwnTeleporterOpen()
        {
            NewGame();
            for (int lv = 2; lv <= 3; lv++)
            {
                // Each level has one open door. Standing on it for a second draws the next level,
                // puts the player back at the origin and clears 传送中.
                GameObject door = Assert.Single(OpenDoors());
                ThePlayer.transform.position = door.transform.position;
                Run("seconds 1");
                Assert.Equal(lv, PlayerPrefs.GetInt("LV"));
                Assert.Equal(Vector3.zero, ThePlayer.transform.position);
                Assert.False(ThePlayer.传送中);
                Assert.True(Assert.Single(OpenDoors()).transform.parent.gameObject.activeSelf);
            }
        }

        [Fact]
        public void TeleportPointMovesThePlayer()
        {
            NewGame();
            // The point is built with a trigger collider and the 传送点 tag, and the player gets
            // CollisionDetection so it can react to the point.
            var point = new GameObject("传送点", typeof(BoxCollider2D), typeof(ChangePosition)) { tag = "传送点" };
            point.GetComponent<BoxCollider2D>().isTrigger = true;
            point.transform.position = new Vector3(1, 1, 0);
            point.GetComponent<ChangePosition>().x = 3;
            point.GetComponent<ChangePosition>().y = -2;
            ThePlayer.gameObject.AddComponent<CollisionDetection>();
            Run("frames 1");
            ThePlayer.transform.position = new Vector3(1, 1.1f, 0);
            Run("frames 2");
            Assert.Equal(new Vector3(3, -2, 0), ThePlayer.transform.position);
        }

        [Fact]
        public void DesertMapPutsEachRoomOnceAtMost()
        {
            NewGame();
            RandomMap map = Find("ItemManager").GetComponent<RandomMap>();
            Transform desert = Find("Rooms/room").transform;
            // Builds mapCount desert rooms, named Grid after caoroomnum onward with six children
            // each, and sets sharoomnum to the last number.
            for (int n = map.caoroomnum + 1; n <= map.caoroomnum + map.mapCount; n++)
            {
                var grid = new GameObject("Grid" + n).transform;
                grid.SetParent(desert, false);
                for (int i = 0; i < 6; i++) new GameObject("part").transform.SetParent(grid, false);
            }
            map.sharoomnum = map.caoroomnum + map.mapCount;
            map.type = RandomMap.地图类型.沙漠;
            map.DrawMap();
            // The number of distinct positions equals mapCount, so no two rooms share a place.
            Assert.Equal(map.mapCount, desert.Cast<Transform>().Select(g => g.position).Distinct().Count());
        }

        [Fact]
        public void CameraFollowsThePlayer()
        {
            NewGame();
            ThePlayer.transform.position = new Vector3(2, 1, 0);
            Run("seconds 1");
            Vector3 cam = Find("Main Camera").transform.position;
            // After one second the camera is within 0.1 of the player, and z stays at -10.
            Assert.Equal(2, cam.x, 1);
            Assert.Equal(1, cam.y, 1);
            Assert.Equal(-10, cam.z);
        }

        [Fact]
        public void ShieldTakesTheHitBeforeHpAndGrowsBack()
        {
            NewGame();
            Player p = ThePlayer;
            // 30 damage comes off a 50 shield, and HP is untouched.
            p.OnDamage(30);
            Assert.Equal(20, p.Shield);
            Assert.Equal(100, p.HP);
            Run("frames 30");
            // The status bar shows 20/50, and the fill amount is near 0.4.
            Assert.Equal("20/50", Find("Canvas/状态栏/护盾/护盾值").GetComponent<Text>().text);
            Assert.InRange(Find("Canvas/状态栏/护盾/ShiledBar").GetComponent<Image>().fillAmount, 0.4f, 0.6f);
            // Of the next 40, 20 empties the shield and 20 comes off HP, which shows the minor
            // wound.
            p.OnDamage(40);
            Assert.Equal(0, p.Shield);
            Assert.Equal(80, p.HP);
            Assert.True(Find("Player/BruiseShow/MinorWound").activeSelf);
            Run("frames 1");
            Assert.True(Find("Canvas/状态栏/护盾").GetComponent<Animator>().GetBool("destroy"));
            // The wound display is gone after 1.2 seconds. The shield stays empty for 4 more
            // seconds, is regrowing by about 6 seconds, and is full 5 seconds later.
            Run("seconds 1.2");
            Assert.False(p.transform.Find("BruiseShow/MinorWound").gameObject.activeSelf);
            Run("seconds 4");
            Assert.Equal(0, p.Shield);
            Run("seconds 2.1");
            Assert.True(p.Shield >= 10);
            Run("seconds 5");
            Assert.Equal(50, p.Shield);
        }

        [Fact]
        public void DeathLoadsAnim2dAtTheNinthLevel()
        {
            NewGame();
            // 500 damage kills the player. Anim2d loads with LV saved as 9 and HP back at 100.
            ThePlayer.OnDamage(500);
            Run("frames 10");
            Assert.Equal("Anim2d", SceneManager.GetActiveScene().name);
            Assert.Equal(9, PlayerPrefs.GetInt("LV"));
            Assert.Equal(100, ThePlayer.HP);
        }
    }
}
