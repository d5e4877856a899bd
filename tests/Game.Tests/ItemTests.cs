/*
 * Checks the item catalogue, pickup, the chest box, bag slot handling, equipping, rolled lines,
 * the skill bar and loot rarity through the same scripted scene input. Items come from
 * ItemManager.Instance. Drop puts a world pickup under ItemCanvas, Roll creates a rolled piece
 * straight into the bag through knapsack.Wupinchuangjian, and In reads whatever ItemUI sits in a
 * slot path. Lines and Stats turn a piece's rolled lines and the player's numbers into values that
 * tests compare before and after equipping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ItemTests : SceneTest
    {
        /// <summary>
        /// Bag and Equip are slot path prefixes for the bag grid and the equipment panel, to which
        /// a slot name is appended.
        /// </summary>
        const string Bag = "Canvas/KnaspickPanal/格子/", Equip = "Canvas/KnaspickPanal/Charater/装备/";

        static ItemManager Items => ItemManager.Instance;

        /// <summary>A drop as Enemy's 掉落物品 makes it: the Item prefab under ItemCanvas.</summary>
        static GameObject Drop(int id, float x)
        {
            GameObject go = UnityEngine.Object.Instantiate(ResourceManager.Load<GameObject>("Item"));
            // The position is set before parenting to ItemCanvas, so the drop keeps that world
            // position.
            go.GetComponent<RectTransform>().position = new Vector3(x, 0, 0);
            go.transform.parent = GameObject.Find("ItemCanvas").transform;
            go.GetComponent<ItemUI>().SetItem(Items.GetItemByID(id));
            return go;
        }

        /// <summary>The item in a slot, open or not (bag slots hold it at child 1, equipment slots at child 0), or null.</summary>
        static ItemUI In(string path)
        {
            // Split with a count of 2 cuts only at the first slash. For example,
            // "Canvas/KnaspickPanal/格子/格1" becomes "Canvas" and "KnaspickPanal/格子/格1".
            // Transform.Find then also reaches inactive children, which is how closed panels are
            // read.
            string[] parts = path.Split('/', 2);
            Transform slot = Find(parts[0]).transform.Find(parts[1]);
            // A slot with EqumentSlot and no SkillSlot holds its item at child 0; every other slot
            // holds it at child 1.
            int at = slot.GetComponent<EqumentSlot>() != null && slot.GetComponent<SkillSlot>() == null ? 0 : 1;
            // A slot with too few children is treated as empty and gives null.
            return slot.childCount > at ? slot.GetChild(at).GetComponent<ItemUI>() : null;
        }

        static wupin Roll(int id)
        {
            Assert.True(knapsack.Instence.Wupinchuangjian(Items.GetItemByID(id)));
            // The last ItemUI with that id is taken to be the one just created; inactive ones are
            // included, so this works with the bag closed.
            return (wupin)knapsack.Instence.GetComponentsInChildren<ItemUI>(true).Last(u => u.Item.ID == id).Item;
        }

        /// <summary>
        /// Sums the values of lines of one type, stopping at the first line of type 0. For example,
        /// lines (1,3),(8,20),(1,2),(0,x) give 5 for type 1.
        /// </summary>
        static int Lines(wupin w, int type) =>
            new[] { (w.Citiao1, w.ctnunm1), (w.Citiao2, w.ctnunm2), (w.Citiao3, w.ctnunm3), (w.Citiao4, w.ctnunm4), (w.Citiao5, w.ctnunm5) }
                .TakeWhile(l => l.Item1 != 0).Where(l => l.Item1 == type).Sum(l => l.Item2);

        /// <summary>
        /// The index order is used by the assertions: 0 damage, 1 defence, 4 MaxHP, 5 skillDamage,
        /// 9 Electricity. The float stats are truncated to int.
        /// </summary>
        static int[] Stats(Player p) => new[] { p.Damage, p.Defence, p.Shield, p.MaxShield, p.MaxHP, (int)p.skillDamage, (int)p.Ice, (int)p.Fire, (int)p.Wind, (int)p.Electricity };

        static void OpenBag() => Run("press Q\nframes 30");

        [Fact]
        public void CatalogueLoadsEveryEntryAndFindsEachKind()
        {
            NewGame();
            // The scroll list is 1..9 here, because these tests never call EnemyTests.Spawn, which
            // trims the list.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, Items.ScrollList);
            Assert.Equal(17, Items.EquipmentList.Count);
            Assert.Equal(new[] { 1000, 1004, 1005, 1006 }, Items.CommonEquipment);
            Assert.Equal(new[] { 1009 }, Items.UniqueEquipment);
            Assert.IsType<Scroll>(Items.GetItemByID(3));
            var gun = (Equipment)Items.GetItemByID(1001);
            Assert.Equal((Equipment.EquipmentType.weapon, Player.WeaponType.枪, 8), (gun.EquipType, gun.weaponType, gun.Attack));
            Assert.Equal(("宇航员", 3), (((Equipment)Items.GetItemByID(1012)).tzname, ((Equipment)Items.GetItemByID(1012)).tzmax));
            // An unknown id gives null rather than throwing.
            Assert.Null(Items.GetItemByID(999));
        }

        [Fact]
        public void EPicksUpARolledPieceAndStackedScrollsButNotIntoAFullBag()
        {
            NewGame();
            // Three drops are placed near the player at x 0.3 and one far away at x 1.5. Four E
            // presses are expected to take only the near ones.
            Drop(1001, 0.3f);
            Drop(2, 0.3f);
            Drop(2, 0.3f);
            GameObject far = Drop(2, 1.5f);
            Run("press E\nframes 2\npress E\nframes 2\npress E\nframes 2\npress E\nframes 2");
            var gun = Assert.IsType<wupin>(In(Bag + "武器格1").Item);
            Assert.Equal(1001, gun.ID);
            // The picked-up gun has exactly two rolled lines among its first three.
            Assert.Equal(2, new[] { gun.Citiao1, gun.Citiao2, gun.Citiao3 }.Count(t => t != 0));
            Assert.Equal((2, 2), (In(Bag + "格1").Item.ID, In(Bag + "格1").num));
            Assert.Null(In(Bag + "格2"));
            // Only the far scroll is left with the "JOJO" tag.
            Assert.Equal(new[] { far }, GameObject.FindGameObjectsWithTag("JOJO"));

            // After three more rolled pieces the bag takes no further piece, so the 1002 drop
            // stays in the world and 格2 stays empty.
            for (int i = 0; i < 3; i++) Roll(1000);
            GameObject left = Drop(1002, 0);
            Run("press E\nframes 2");
            Assert.NotNull(left);
            Assert.Null(In(Bag + "格2"));
        }

        [Fact]
        public void EAtTheChestFillsTheBoxWithRolledPiecesAndClosingTheBagWritesTheRestBack()
        {
            NewGame();
            // Walking left for 0.48 s and then up for 0.53 s puts the player at the chest that
            // CollisionDetection reports.
            Run("down A\nseconds 0.48\nup A\ndown W\nseconds 0.53\nup W\nframes 2");
            neirong chest = ThePlayer.GetComponent<CollisionDetection>().GetBox().GetComponent<neirong>();
            int k = chest.NR[0];
            // The chest holds two of its first id k, then piece 1003+k, then 1013 to 1016.
            Assert.Equal(new[] { k, k, 1003 + k, 1013, 1014, 1015, 1016 }, chest.NR);
            Run("press E\nframes 2");
            // E moves every entry out of NR into the box panel, which opens at alpha 1 with the
            // two k stacked in 箱格1.
            Assert.Empty(chest.NR);
            Assert.Equal(1, Find("Canvas/BoxPanal").GetComponent<CanvasGroup>().alpha);
            Assert.Equal((k, 2), (In("Canvas/BoxPanal/箱格1").Item.ID, In("Canvas/BoxPanal/箱格1").num));
            // The piece in 箱格2 is moved to bag 格1, and Q then closes the box. NR gets back
            // everything still in the box, which is the list without the piece.
            Run("click Canvas/BoxPanal/箱格2\nframes 2\nclick " + Bag + "格1\nframes 2\npress Q\nframes 2");
            Assert.Equal(new[] { k, k, 1013, 1014, 1015, 1016 }, chest.NR);
            Assert.Equal(0, Find("Canvas/BoxPanal").GetComponent<CanvasGroup>().alpha);
            var piece = (wupin)In(Bag + "格1").Item;
            Assert.Equal(1003 + k, piece.ID);
            OpenBag();
            Run("rclick " + Bag + "格1\nframes 2");
            // Right-click sends the piece to the slot named after its EquipType plus "Slot".
            Assert.Same(piece, In(Equip + "其余装备/" + piece.EquipType + "Slot").Item);
        }

        [Fact]
        public void BagSlotsPickUpSplitStackSwapShowTipsAndDiscard()
        {
            NewGame();
            OpenBag();
            for (int i = 0; i < 3; i++) knapsack.Instence.StoreItem(Items.GetItemByID(1));
            knapsack.Instence.StoreItem(Items.GetItemByID(2));
            wupin gun = Roll(1001);

            Run("hover " + Bag + "武器格1\nframes 1");
            // Hovering shows the piece's own tooltip text, which includes its second line text
            // Ct2; leaving removes the tooltip object.
            Assert.Equal(gun.GetToolTipText(), Find("Canvas/ToolTip/Text").GetComponent<Text>().text);
            Assert.Contains(gun.Ct2, gun.GetToolTipText());
            Run("leave " + Bag + "武器格1\nframes 1");
            Assert.Null(Find("Canvas/ToolTip"));

            // A control-click opens the 数量 field, and typing 2 picks up 2 of the 3 while 1 stays
            // behind.
            Run("down LeftControl\nframes 1\nclick " + Bag + "格1\nup LeftControl\nframes 1");
            Assert.NotNull(Find(Bag + "格1/数量"));
            Run("type " + Bag + "格1/数量 2\nframes 2");
            Assert.Equal((2, 1), (Items.PickedItem.num, In(Bag + "格1").num));
            Assert.Null(Find(Bag + "格1/数量"));
            Run("click " + Bag + "格3\nframes 2");
            Assert.Equal((1, 2), (In(Bag + "格3").Item.ID, In(Bag + "格3").num));
            Assert.False(Items.IsPickedItem);
            // The 2 held from 格3 are dropped back onto 格1's single scroll, merging to 3 and
            // emptying 格3.
            Run("click " + Bag + "格3\nframes 2\nclick " + Bag + "格1\nframes 2");
            Assert.Equal(3, In(Bag + "格1").num);
            Assert.Null(In(Bag + "格3"));
            // Picking up 格1's 3 scrolls and clicking 格2's different scroll swaps them, so id 2
            // ends up held.
            Run("click " + Bag + "格1\nframes 2\nclick " + Bag + "格2\nframes 2");
            Assert.Equal((1, 3), (In(Bag + "格2").Item.ID, In(Bag + "格2").num));
            Assert.Equal(2, Items.PickedItem.Item.ID);

            // Clicking at (0,0), off any slot, while holding an item opens the 丢弃 dialog and hides
            // the held image. No restores both; Yes removes the item.
            Run("mouse 0 0\npress Mouse0\nframes 1");
            Assert.NotNull(Find("Canvas/丢弃"));
            Assert.Null(Find("Canvas/PickedItem"));
            Run("click Canvas/丢弃/No\nframes 2");
            Assert.Null(Find("Canvas/丢弃"));
            Assert.True(Items.IsPickedItem && Find("Canvas/PickedItem") != null);
            Run("mouse 0 0\npress Mouse0\nframes 1\nclick Canvas/丢弃/Yes\nframes 2");
            Assert.False(Items.IsPickedItem);
            Assert.DoesNotContain(knapsack.Instence.GetComponentsInChildren<ItemUI>(), u => u.Item.ID == 2);
        }

        [Fact]
        public void RightClickEquipsAWeaponAndTakesItOffAgain()
        {
            NewGame();
            Drop(1001, 0.3f);
            Run("press E\nframes 2");
            OpenBag();
            Player p = ThePlayer;
            int[] before = Stats(p);
            var gun = (wupin)In(Bag + "武器格1").Item;
            SpriteResolver looks = Find("Player/武器外观").GetComponent<SpriteResolver>();

            Run("rclick " + Bag + "武器格1\nframes 2");
            Assert.Same(gun, In(Equip + "weaponSlot").Item);
            Assert.Null(In(Bag + "武器格1"));
            // Equipping adds the gun's 8 attack plus its type-1 lines to damage, and its type-8
            // lines to MaxHP.
            Assert.Equal(before[0] + 8 + Lines(gun, 1), p.Damage);
            Assert.Equal(before[4] + Lines(gun, 8), p.MaxHP);
            Assert.Equal((Player.WeaponType.枪, "火枪", 2), (p.weaponType, Field<string>(looks, "label"), p.GetComponent<Animator>().GetInteger("IdleType")));
            Assert.True(Find("Player/手/枪").activeSelf);
            // The sword hand object is gone while the gun is equipped, and comes back when the gun
            // is removed.
            Assert.Null(Find("Player/手/剑"));

            Run("rclick " + Equip + "weaponSlot\nframes 2");
            // Taking the gun off restores every stat in Stats exactly.
            Assert.Equal(before, Stats(p));
            Assert.Same(gun, In(Bag + "武器格1").Item);
            Assert.Equal((Player.WeaponType.剑, "默认剑", 0), (p.weaponType, Field<string>(looks, "label"), p.GetComponent<Animator>().GetInteger("IdleType")));
            Assert.True(Find("Player/手/剑").activeSelf);
        }

        [Fact]
        public void ShieldStaysInTheBagWhileTheShieldSlotIsOff()
        {
            NewGame();
            OpenBag();
            wupin shield = Roll(1006);
            int[] before = Stats(ThePlayer);
            // With shieldSlot inactive, right-clicking the shield leaves it in the bag and changes
            // no stat. A helmet still equips normally.
            Find(Equip + "其余装备/shieldSlot").SetActive(false);
            Run("rclick " + Bag + "格1\nframes 2");
            Assert.Same(shield, In(Bag + "格1").Item);
            Assert.Equal(before, Stats(ThePlayer));
            wupin helmet = Roll(1004);
            Run("rclick " + Bag + "格2\nframes 2");
            Assert.Same(helmet, In(Equip + "其余装备/helmetSlot").Item);
        }

        [Fact]
        public void WeaponSlotsLeaveAHeldScrollHeldAndItShowsUpright()
        {
            NewGame();
            OpenBag();
            knapsack.Instence.StoreItem(Items.GetItemByID(1));
            wupin gun = Roll(1001);
            // The gun is moved from 武器格1 to 武器格2 and the scroll in 格1 is then held. The held
            // scroll should sit at z rotation 0 within 3 decimal places.
            Run("click " + Bag + "武器格1\nframes 2\nclick " + Bag + "武器格2\nframes 2\nclick " + Bag + "格1\nframes 2");
            Assert.Equal(0, Items.PickedItem.GetComponent<RectTransform>().localEulerAngles.z, 3);

            var down = new PointerEventData { button = PointerEventData.InputButton.Left };
            // Pressing the weapon slots while holding a scroll must neither place it nor swap it:
            // 武器格1 stays empty and the gun stays in 武器格2.
            Find(Bag + "武器格1").GetComponent<SlotForWep>().OnPointerDown(down);
            Find(Bag + "武器格2").GetComponent<SlotForWep>().OnPointerDown(down);
            Assert.Equal(1, Items.PickedItem.Item.ID);
            Assert.Null(In(Bag + "武器格1"));
            Assert.Same(gun, In(Bag + "武器格2").Item);
        }

        [Fact]
        public void TakingOffPartOfAnUnfinishedSetTakesBackNothing()
        {
            NewGame();
            OpenBag();
            Roll(1010);
            wupin armor = Roll(1011);
            Run("rclick " + Bag + "格1\nframes 2\nrclick " + Bag + "格2\nframes 2");
            // Both pieces are on, so the count tznow is 2. Removing the helmet drops it to 1 while
            // ShieldPower stays unchanged.
            Assert.Equal(2, armor.tznow);
            float power = ThePlayer.ShieldPower;
            Run("rclick " + Equip + "其余装备/helmetSlot\nframes 2");
            Assert.Equal(1, armor.tznow);
            Assert.Equal(power, ThePlayer.ShieldPower);
        }

        [Fact]
        public void ChangeAttributesAddedThenSubtractedLeavesTheStats()
        {
            NewGame();
            Player p = ThePlayer;
            wupin ring = Roll(1014);
            (ring.Citiao1, ring.Citiao2, ring.Citiao3, ring.Citiao4, ring.Citiao5) = (3, 4, 5, 6, 7);
            int[] before = Stats(p);
            var slot = new EqumentSlot();
            // Ct gives the list of lines that ChangeAttributes reads. Applying it with + and then
            // with - must return the stats to their start.
            List<int> lines = knapsack.Instence.Ct(ring);
            slot.ChangeAttributes(p, lines, ring, (a, b) => a + b);
            // Line type 3 raises skillDamage by the first value, and type 7 raises Electricity by
            // the fifth.
            Assert.Equal(before[5] + ring.ctnunm1, (int)p.skillDamage);
            Assert.Equal(before[9] + ring.ctnunm5, (int)p.Electricity);
            slot.ChangeAttributes(p, lines, ring, (a, b) => a - b);
            Assert.Equal(before, Stats(p));

            // A line of type 0 ends the list: the defence line after it is not read.
            slot.ChangeAttributes(p, new List<int> { 1, 5, 0, 0, 2, 3 }, ring, (a, b) => a + b);
            // In the flat (type, value) list, the (2,3) defence pair after the type-0 pair is
            // ignored, so defence is unchanged.
            Assert.Equal((before[0] + 3 + 5, before[1]), (p.Damage, p.Defence));
        }

        [Fact]
        public void RolledLinesFollowQuality()
        {
            NewGame();
            // The ids are listed in rising quality. The q-th piece should roll q+1 lines and give
            // a tooltip of q+3 lines; for example, 1010 gets 3 lines and 5 tooltip lines.
            int[] ids = { 1004, 1007, 1010, 1013, 1009 };
            for (int q = 0; q < ids.Length; q++)
            {
                wupin w = Roll(ids[q]);
                Assert.Equal(q + 1, new[] { w.Citiao1, w.Citiao2, w.Citiao3, w.Citiao4, w.Citiao5 }.Count(t => t != 0));
                Assert.Equal(q + 3, w.GetToolTipText().Split('\n').Length);
            }
        }

        [Fact]
        public void StoreItemStacksScrollsOnlyAndKeepsWeaponsApart()
        {
            NewGame();
            OpenBag();
            knapsack bag = knapsack.Instence;
            bag.StoreItem(Items.GetItemByID(4));
            bag.StoreItem(Items.GetItemByID(4));
            Roll(1004);
            Roll(1004);
            // Two of scroll 4 stack into 格1 as 2, while the two 1004 pieces take 格2 and 格3 with 1
            // each.
            Assert.Equal((4, 2), (In(Bag + "格1").Item.ID, In(Bag + "格1").num));
            Assert.Equal((1004, 1004, 1), (In(Bag + "格2").Item.ID, In(Bag + "格3").Item.ID, In(Bag + "格3").num));
            for (int i = 0; i < 4; i++) Roll(1000);
            // Four more pieces still leave 格4 empty, and creating another one returns false.
            Assert.Null(In(Bag + "格4"));
            Assert.False(bag.Wupinchuangjian(Items.GetItemByID(1000)));

            // A scroll that sits on the skill bar stacks there, not in the bag.
            Run("click " + Bag + "格1\nframes 2\nclick Canvas/SkillPanal/技能栏1/技能格1\nframes 2");
            Assert.True(bag.StoreItem(Items.GetItemByID(4)));
            // Once the scroll stack is on the skill slot, storing one more adds to it there,
            // giving 3, and bag 格1 stays empty.
            Assert.Equal(3, In("Canvas/SkillPanal/技能栏1/技能格1").num);
            Assert.Null(In(Bag + "格1"));
        }

        [Fact]
        public void AScrollPutIntoASkillSlotShowsOnTheOuterBar()
        {
            NewGame();
            OpenBag();
            knapsack.Instence.StoreItem(Items.GetItemByID(3));
            knapsack.Instence.StoreItem(Items.GetItemByID(3));
            Run("click " + Bag + "格1\nframes 2\nclick Canvas/SkillPanal/技能栏1/技能格2\nframes 2");
            ItemUI cell = Find("Canvas/外置技能栏/two/ItemUI").GetComponent<ItemUI>();
            // The outer bar cell "外置技能栏/two" mirrors skill slot 2, showing the same id, count and
            // scroll sprite.
            Assert.Equal((3, 2), (cell.Item.ID, cell.num));
            Assert.Equal("Img/Scroll/雷暴卷轴", cell.GetComponent<Image>().sprite.name);
            Assert.Equal(2, In("Canvas/SkillPanal/技能栏1/技能格2").num);
        }

        [Fact]
        public void LootRarityRollsEveryTierAndMoreRareOnesHigherUp()
        {
            NewGame();
            // 20000 rolls each give share tolerances of about ±0.5 percent for the 5% tier and
            // ±1.5 for the 25% tier.
            var low = Enumerable.Range(0, 20000).Select(i => GameProbabilityHelper.GetProbability("Enemy", 1)).ToList();
            var high = Enumerable.Range(0, 20000).Select(i => GameProbabilityHelper.GetProbability("Boss", 30)).ToList();
            // Every Probability value must appear at least once among the low rolls.
            foreach (Probability tier in Enum.GetValues(typeof(Probability))) Assert.Contains(tier, low);
            double Share(List<Probability> rolls, Probability tier) => 100.0 * rolls.Count(t => t == tier) / rolls.Count;
            // Legend and rare pay out their configured shares: 5 and 25 for an enemy, 5+3+3 and 25+10+9 for a boss at lv 30.
            Assert.InRange(Share(low, Probability.Legend), 4.5, 5.5);
            Assert.InRange(Share(high, Probability.Legend), 10.5, 11.5);
            Assert.InRange(Share(low, Probability.Uncommon), 23.5, 26.5);
            Assert.InRange(Share(high, Probability.Uncommon), 42.5, 45.5);
            Assert.True(high.Count(t => t == Probability.Legend) > 2 * low.Count(t => t == Probability.Legend));
            Assert.True(high.Count(t => t == Probability.Normal) < low.Count(t => t == Probability.Normal));

            // The GameTest bench is set to 1000 Elite trials. A frame is run before 测试 is called,
            // and Console output is captured and then restored even if 测试 throws.
            GameTest bench = new GameObject("GameTest").AddComponent<GameTest>();
            bench.测试标签 = EnemyTag.Elite;
            bench.测试数 = 1000;
            Run("frames 1");
            var log = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(log);
            try { bench.测试(); }
            finally { Console.SetOut(stdout); }
            string[] shares = log.ToString().Split('\n').Where(l => l.Contains("概率:    %")).ToArray();
            Assert.Equal(4, shares.Length);
            // Each share line's number is read from after its first '%' up to the next space, and
            // the four shares should sum to 100 within 3 decimal places.
            Assert.Equal(100, shares.Sum(l => double.Parse(l.Split('%')[1].Split(' ')[0])), 3);
        }
    }
}
