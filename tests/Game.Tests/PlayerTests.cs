/*
 * Plays the real game scene after NewGame and checks how the player responds to input. The tests
 * cover run speed and facing toward the pointer, walls stopping walking and dashing, dash
 * cooldown, and attacks returning the speed they took. They also cover the menu and pause keys,
 * and two scene scripts for flipping and sorting. The player is looked up through its tag on each
 * use, via ThePlayer and Anim.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : SceneTest
    {
        /// <summary>
        /// Re-read on each use, so it follows whichever object is tagged Player at that moment.
        /// </summary>
        static Animator Anim => ThePlayer.GetComponent<Animator>();

        [Fact]
        public void KeysMoveThePlayerAtRunSpeedAndMouseTurnsIt()
        {
            NewGame();
            // With the pointer at x = 3, right of the player, it turns to yaw 180 while D runs it
            // for 25 frames.
            Run("mouse 3 0\ndown D\nframes 25");
            Assert.True(Anim.GetBool("run"));
            Assert.Equal(180, ThePlayer.transform.eulerAngles.y, 1);
            Run("up D\nframes 2\nmouse -3 0\nframes 1");
            // 25 frames are 0.5 seconds at run speed 2, which lands the player at about x = 1.0.
            // Moving the pointer to x = -3 turns it back to yaw 0.
            Assert.Equal(1.0f, ThePlayer.transform.position.x, 1);
            Assert.False(Anim.GetBool("run"));
            Assert.Equal(0, ThePlayer.transform.eulerAngles.y, 1);
        }

        [Fact]
        public void WallStopsThePlayer()
        {
            NewGame();
            Run("down W\nseconds 3\nup W\nframes 1");
            float y = ThePlayer.transform.position.y;
            // Three seconds at speed 2 would carry it to y = 6 unopposed. The wall holds it
            // between 1.5 and 7 × 0.32 + 0.01 ≈ 2.25.
            Assert.InRange(y, 1.5f, 7 * 0.32f + 0.01f);
        }

        [Fact]
        public void SpaceDashesOneUnitWithItsEffectAndCooldown()
        {
            NewGame();
            // A short walk then a stop, so the dash starts from rest.
            Run("down D\nframes 5\nup D\nframes 2");
            float x = ThePlayer.transform.position.x;
            Run("press Space\nframes 2");
            // The dash moves exactly one unit and leaves a move(Clone) effect behind.
            Assert.Equal(x + 1, ThePlayer.transform.position.x, 1);
            Assert.NotNull(GameObject.Find("move(Clone)"));
            Run("frames 10");
            // Ten frames later the cooldown image is still not full.
            Assert.True(Find("Canvas/冲刺缓冲").GetComponent<Image>().fillAmount < 1);
            x = ThePlayer.transform.position.x;
            Run("press Space\nframes 2");
            // A second Space during the cooldown leaves the position unchanged.
            Assert.Equal(x, ThePlayer.transform.position.x, 2);
        }

        [Fact]
        public void DashStopsAtAWall()
        {
            NewGame();
            // 1.5 seconds of running brings the player near the wall at 7 × 0.32 = 2.24.
            Run("down D\nseconds 1.5\nup D\nframes 2");
            float x = ThePlayer.transform.position.x;
            Run("press Space\nframes 2");
            Assert.True(ThePlayer.transform.position.x < 7 * 0.32f);
            // The dash stays short of the wall and gains less than 0.5, half of its free distance.
            Assert.True(ThePlayer.transform.position.x - x < 0.5f);
        }

        [Fact]
        public void AttacksGiveBackTheSpeedTheyTookWhenTheyOverlapOrTheWeaponSwitches()
        {
            NewGame();
            Run("frames 10");
            BaseAttack sword = Find("Player/手/剑").GetComponent<BaseAttack>();
            // The clip's hit event twice, the second before the first attack has given its speed back.
            sword.开始攻击(0.3f);
            Run("frames 5");
            sword.开始攻击(0.3f);
            Run("seconds 1");
            // After both overlapping attacks end, the speed is back at 2, not lowered twice.
            Assert.Equal(2, ThePlayer.runSpeed, 3);
            Run("press Mouse0\nframes 8");
            // During an attack from the left button the speed drops to 0.8.
            Assert.Equal(0.8f, ThePlayer.runSpeed, 3);
            ThePlayer.GetComponent<AttackManager>().切换武器(Player.WeaponType.拳);
            Run("seconds 1");
            // Switching weapons mid-attack still gives the speed back.
            Assert.Equal(2, ThePlayer.runSpeed, 3);
        }

        [Fact]
        public void MenuKeysOpenAndCloseTheBagTaskPanelAndSkillBars()
        {
            NewGame();
            GameObject bag = Find("Canvas/KnaspickPanal");
            // The bag's first child is its visible content. Q shows it at full alpha and Escape
            // hides it.
            Assert.False(bag.transform.GetChild(0).gameObject.activeSelf);
            Run("press Q\nframes 1");
            Assert.True(bag.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(1, bag.GetComponent<CanvasGroup>().alpha);
            Run("press Escape\nframes 1");
            Assert.False(bag.transform.GetChild(0).gameObject.activeSelf);

            Run("press R\nframes 1");
            // R opens the task panel and stops time. Escape closes it and restores timeScale 1.
            Assert.Equal(0, Time.timeScale);
            Assert.NotNull(Find("Canvas/任务面板"));
            Run("press Escape\nframes 1");
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Find("Canvas/任务面板"));

            Run("press Tab\nframes 1");
            // GameObject.Find skips inactive objects, so null here means Tab has hidden skill bar
            // 1 and shown bar 2.
            Assert.Null(Find("Canvas/SkillPanal/技能栏1"));
            Assert.NotNull(Find("Canvas/SkillPanal/技能栏2"));
        }

        [Fact]
        public void PauseBlocksMovementAndEscapeQuitsWithNothingOpen()
        {
            NewGame();
            Run("press R\nframes 1\ndown D\nframes 20");
            // While R's pause holds, 20 frames of D leave x at 0.
            Assert.Equal(0, ThePlayer.transform.position.x, 3);
            // After R unpauses, Escape with nothing open sets Application.quit.
            Run("up D\npress R\nframes 1\npress Escape\nframes 1");
            Assert.True(Application.quit);
        }
    

        [Fact]
        public void RenWuFanZhuanTurnsItsFirstChildTowardTheMouse()
        {
            NewGame();
            var body = new GameObject("body", typeof(人物翻转一下));
            var model = new GameObject("model");
            model.transform.SetParent(body.transform, false);
            body.transform.position = new Vector3(2, 0, 0);
            Run("mouse 3 0\nframes 2");
            // The body is at x = 2. A pointer at x = 3 is to its right and gives the child yaw
            // 180. A pointer at x = 1 is to its left and gives yaw 0.
            Assert.Equal(180, model.transform.localEulerAngles.y, 1);
            Run("mouse 1 0\nframes 1");
            Assert.Equal(0, model.transform.localEulerAngles.y, 1);
        }

        [Fact]
        public void WeaponAimsAtTheMouseAndPillarsSortByFootHeight()
        {
            NewGame();
            // Among the sorted pieces under Rooms/草地, takes the one whose parent sits at the
            // origin.
            GameObject room = GameObject.Find("Rooms/草地").GetComponentsInChildren<动态层级>()
                .First(p => p.transform.parent.position == Vector3.zero).gameObject;
            Run("mouse 0 3\nframes 20");
            // With the pointer at (0, 3), the sword's local z rotation must be 270 after 20
            // frames.
            Assert.Equal(270, ThePlayer.transform.Find("手/剑").localEulerAngles.z, 0);
            ThePlayer.transform.position = new Vector3(-0.96f, 1.5f, 0);
            Run("frames 2");
            // With the player's feet at y = 1.5 the piece sorts at 9. At y = 0 it sorts at 0, so
            // its order depends on the player's height beside it.
            Assert.Equal(9, room.GetComponent<SpriteRenderer>().sortingOrder);
            ThePlayer.transform.position = new Vector3(-0.96f, 0, 0);
            Run("frames 2");
            Assert.Equal(0, room.GetComponent<SpriteRenderer>().sortingOrder);
        }
    }
}
