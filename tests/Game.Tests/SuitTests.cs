/*
 * Tests for the suit system: equipping pieces from the bag, the set bonuses that open and close,
 * damage filtered by hit attribute, attack bonuses, and the aura behaviours on the player's 装备效果脚本
 * child. Some tests go through the UI, with rclick on bag and worn slots and Q to toggle the
 * panel. Others call OpenSuitEquipment and CloseSuitEquipment on the SuitEquipment singleton
 * directly. Each test then checks player and enemy numbers after a set number of frames or
 * seconds. Helpers spawn enemies at fixed offsets from the player at the origin, and Only clears
 * the room's own enemies so that only the spawned ones are in reach.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class SuitTests : SceneTest
    {
        /// <summary>
        /// Prefixes for the bag's grid cells and the worn-equipment slots, used in click and rclick
        /// paths.
        /// </summary>
        const string Bag = "Canvas/KnaspickPanal/格子/", Worn = "Canvas/KnaspickPanal/Charater/装备/其余装备/";

        static SuitEquipment Suits => MonoSingleton<SuitEquipment>.instance;

        /// <summary>
        /// Every aura behaviour sits on the same child of the player, and T picks which one.
        /// </summary>
        static T Aura<T>() where T : Behaviour => Find("Player/装备效果脚本").GetComponent<T>();

        static Enemy Spawn(float x, float y)
        {
            // Its random scroll is the shield, which it casts on itself (as EnemyTests does).
            ItemManager.Instance.ScrollList.RemoveAll(id => id != 2);
            // Loaded by name through ResourceManager, so Enemy-1-1 must be a listed name there.
            GameObject go = Object.Instantiate(ResourceManager.Load<GameObject>("Enemy-1-1"));
            go.transform.position = new Vector3(x, y, 0);
            return go.GetComponent<Enemy>();
        }

        /// <summary>The room's own enemies gone, then these, out of the player's sight (1.2) but within the auras' 3.</summary>
        static Enemy[] Only(params Vector2[] at)
        {
            Run("seconds 0.6");
            // Destroy takes effect only at the end of the frame, so the frame run below also lets
            // these objects go.
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(g);
            Enemy[] enemies = at.Select(p => Spawn(p.x, p.y)).ToArray();
            Run("frames 1");
            return enemies;
        }

        /// <summary>A rolled piece put in the bag as a pick-up does it.</summary>
        static void Roll(int id) => Assert.True(knapsack.Instence.Wupinchuangjian(ItemManager.Instance.GetItemByID(id)));

        /// <summary>
        /// A left-click swing, given ten frames to land.
        /// </summary>
        static void Swing() => Run("press Mouse0\nframes 10");

        [Fact]
        public void AWholeSetOpensItsBonusesAndAPieceOffTakesThemBack()
        {
            NewGame();
            Player p = ThePlayer;
            // Q opens the bag before the right-clicks, and pressing it again closes the bag before
            // the swing.
            Run("press Q\nframes 30");
            // These are the five pieces of one set. With two worn the bonus stays closed at
            // ShieldPower 0; with all five it opens at 0.5, and the shield becomes 1.5 times
            // MaxShield.
            foreach (int id in new[] { 1010, 1011, 1012, 1013, 1014 }) Roll(id);
            Run($"rclick {Bag}格1\nframes 2\nrclick {Bag}格2\nframes 2");
            Assert.Equal(0, p.ShieldPower);
            Run($"rclick {Bag}格3\nframes 2\nrclick {Bag}格4\nframes 2\nrclick {Bag}格5\nframes 2");
            Assert.Equal(0.5f, p.ShieldPower);
            Assert.Equal(1.5f * p.MaxShield, p.realShield);

            Run("press Q\nframes 2\nmouse 1 0.1");
            p.HP = 50;
            // Placed just right of the player, toward the mouse at (1, 0.1), so the swing reaches
            // it.
            Enemy e = Spawn(0.45f, 0.1f);
            Run("frames 1");
            // At 1 HP a single swing is sure to kill, so the check is on the kill's heal: HP goes
            // from 50 to 60.
            e.HP = 1;
            Swing();
            Assert.True(e.HP <= 0);
            Assert.Equal(60, p.HP);

            // Taking off the helmet and ring leaves three of the five pieces worn, which closes
            // the set. Shield power drops to 0, and the next kill leaves HP at 60.
            Run($"press Q\nframes 30\nrclick {Worn}helmetSlot\nframes 2\nrclick {Worn}ringSlot\nframes 2\npress Q\nframes 30");
            Assert.Equal(0, p.ShieldPower);
            e = Spawn(0.45f, 0.1f);
            Run("frames 1");
            e.HP = 1;
            Swing();
            Assert.True(e.HP <= 0);
            Assert.Equal(60, p.HP);
        }

        [Fact]
        public void TheThirdTierSetFromTheChestSwitchesTheLightningAuraOnAndAPieceOffSwitchesItOff()
        {
            NewGame();
            // Walks to the chest and opens it with E. Chest cells 箱格5 and 箱格6 are then clicked
            // into bag cells 格1 and 格2.
            Run("down A\nseconds 0.48\nup A\ndown W\nseconds 0.53\nup W\nframes 2\npress E\nframes 2");
            Run($"click Canvas/BoxPanal/箱格5\nframes 2\nclick {Bag}格1\nframes 2\nclick Canvas/BoxPanal/箱格6\nframes 2\nclick {Bag}格2\nframes 2");
            Run($"press Q\nframes 2\npress Q\nframes 30\nrclick {Bag}格1\nframes 2");
            // One worn piece is not enough. The second switches the aura on, and taking off the
            // helmet switches it off again.
            Assert.False(Aura<落雷光环>().enabled);
            Run($"rclick {Bag}格2\nframes 2");
            Assert.True(Aura<落雷光环>().enabled);
            Run($"rclick {Worn}helmetSlot\nframes 2");
            Assert.False(Aura<落雷光环>().enabled);
        }

        [Fact]
        public void DamageTakenPassesEachOpenSetInTurnByTheHitsAttribute()
        {
            NewGame();
            Player p = ThePlayer;
            Enemy e = Spawn(1.2f, 0);
            Run("frames 1");
            // Three sets are open together, so each hit passes through all of them in turn.
            foreach (string suit in new[] { "炎武士", "紫绝地武士", "白银" }) Suits.OpenSuitEquipment(suit);

            // Fire: 25 less a fifth is 20, halved is 10; the reflect (白银) sends half of that back and keeps the 10.
            Assert.Equal((10, false), p.OnDamage(25, e.transform, "Fire"));
            Assert.Equal((40, 45), (p.Shield, e.HP));
            // Shield is 40 - 12 - 25 = 3 after the next two hits. The reflect returns 6 of the 12
            // and 12 of the 25, which leaves the enemy at 27.
            Assert.Equal((12, false), p.OnDamage(25, e.transform, "Electricity"));
            Assert.Equal((25, false), p.OnDamage(25, e.transform));
            Assert.Equal((3, 45 - 6 - 12), (p.Shield, e.HP));
            // Real damage passes whole: 3 from the shield, 22 from HP.
            Assert.Equal((22, false), p.OnDamage(25, e.transform, "Real"));
            Assert.Equal((0, 78), (p.Shield, p.HP));

            // With 绿绝地武士 also open, a hit with no attribute passes 20 of its 25.
            Suits.OpenSuitEquipment("绿绝地武士");
            Assert.Equal((20, false), p.OnDamage(25));
            Suits.OpenSuitEquipment("红绝地武士");
            // With 红绝地武士 open and the player frozen, a fire hit does no damage.
            p.IsFrozen = true;
            Assert.Equal((0, false), p.OnDamage(25, null, "Fire"));
        }

        [Fact]
        public void AnAttackSetAddsItsBonusToASwingWhileItsConditionHolds()
        {
            NewGame();
            Player p = ThePlayer;
            Enemy e = Spawn(0.45f, 0.1f);
            Run("seconds 1.1\nmouse 1 0.1");
            Suits.OpenSuitEquipment("海盗");
            Swing();
            // With 海盗 open, the swing does 37 to 43. Setting Shield to 10 below breaks the set's
            // condition, and the swing falls back to 7 to 13.
            Assert.InRange(e.HP, 50 - 43, 50 - 37);

            e.HP = 50;
            p.Shield = 10;
            Run("seconds 0.6");
            Swing();
            Assert.InRange(e.HP, 50 - 13, 50 - 7);
        }

        [Fact]
        public void ClosingEachSetAfterOpeningItLeavesThePlayerAsBefore()
        {
            NewGame();
            Player p = ThePlayer;
            // A snapshot of the three stats the sets change, compared to four decimals once every
            // set is closed again.
            float[] Stats() => new[] { p.ShieldPower, p.MaxHP, p.runSpeed };
            float[] before = Stats();
            string[] all = Suits.GetSuitType().Keys.ToArray();

            foreach (string suit in all) Suits.OpenSuitEquipment(suit);
            Assert.Equal((1.5f, 50), (p.ShieldPower, p.MaxHP));
            Assert.Equal(2.1f, p.runSpeed, 4);

            foreach (string suit in all) Suits.CloseSuitEquipment(suit);
            Assert.All(before.Zip(Stats()), s => Assert.Equal(s.First, s.Second, 4));
            // With every set closed, a fire hit passes whole, so no damage filter is left behind.
            Assert.Equal((25, false), p.OnDamage(25, null, "Fire"));
        }

        [Fact]
        public void TheThirdTiersLightningStrikesOneEnemyInReachEveryThreeSeconds()
        {
            NewGame();
            // The two near enemies stand 1.8 away, inside the reach of 3. The third, at 3.5, is
            // outside it and must stay at 50.
            Enemy[] near = Only(new Vector2(1.8f, 0), new Vector2(0, -1.8f));
            Enemy far = Spawn(3.5f, 0);
            Suits.OpenSuitEquipment("三级");
            Run("seconds 2.9");
            // At 2.9 seconds nothing has struck yet. By 3.1 the sum drops by 10, because only one
            // enemy is hit, and it drops another 10 three seconds later.
            Assert.Equal(100, near.Sum(e => e.HP));
            Run("seconds 0.2");
            Assert.Equal(90, near.Sum(e => e.HP));
            Run("seconds 3");
            Assert.Equal(80, near.Sum(e => e.HP));
            Assert.Equal(50, far.HP);

            Suits.CloseSuitEquipment("三级");
            // After the set is closed, a further 3.1 seconds pass with no strike.
            Run("seconds 3.1");
            Assert.Equal(80, near.Sum(e => e.HP));
        }

        // The auras below are switched on by no suit: each is enabled here as OpenSuitEquipment enables an aura.

        [Fact]
        public void TheFlameAuraBurnsEachEnemyInReachEveryThreeSeconds()
        {
            NewGame();
            Enemy[] near = Only(new Vector2(1.8f, 0), new Vector2(0, -1.8f));
            Enemy far = Spawn(3.5f, 0);
            Aura<烈焰光环>().enabled = true;
            Run("seconds 2.9");
            Assert.All(near, e => Assert.Equal(50, e.HP));
            Run("seconds 0.2");
            // Unlike the lightning aura, every enemy in reach loses 10 on each three-second tick.
            Assert.All(near, e => Assert.Equal(40, e.HP));
            Run("seconds 3");
            Assert.All(near, e => Assert.Equal(30, e.HP));
            Assert.Equal(50, far.HP);
        }

        [Fact]
        public void TheFrostAuraSlowsEachEnemyInReachThenFreezesItAfterFiveSeconds()
        {
            NewGame();
            Enemy[] near = Only(new Vector2(1.8f, 0));
            Enemy far = Spawn(3.5f, 0);
            Aura<冰冻光环>().enabled = true;
            Run("seconds 1");
            // After one second the near enemy's speed is 0.7 and it is not frozen. It is frozen
            // after 5.1 seconds in all, while the far one keeps speed 1.
            Assert.Equal(0.7f, near[0].runSpeed, 4);
            Assert.False(near[0].IsFrozen);
            Run("seconds 4.1");
            Assert.True(near[0].IsFrozen);
            Assert.Equal((1f, false), (far.runSpeed, far.IsFrozen));
        }

        [Fact]
        public void TheShieldAurasHealWhileTheShieldIsFullAndRefillItAfterAHundredDamage()
        {
            NewGame();
            Player p = ThePlayer;
            p.HP = 50;
            Aura<盾满回血>().enabled = true;
            // Enabling the aura heals 10 at once. It heals again after three seconds while the
            // shield is full, and a shield at 20 stops the healing.
            Assert.Equal(60, p.HP);
            Run("seconds 3.1");
            Assert.Equal(70, p.HP);
            p.Shield = 20;
            Run("seconds 3");
            Assert.Equal(70, p.HP);

            伤害累计_补满护盾 refill = Aura<伤害累计_补满护盾>();
            refill.enabled = true;
            // 更新数据 adds to the damage count. 60 alone leaves the shield at 20, and 60 + 50 passes
            // 100 and fills it to 50. The later 99 alone does not refill it, which shows the count
            // started again after the refill.
            refill.更新数据(60);
            Assert.Equal(20, p.Shield);
            refill.更新数据(50);
            Assert.Equal(50, p.Shield);
            Run("seconds 3");
            // The shield is full again, so healing resumes and takes HP from 70 to 80.
            Assert.Equal(80, p.HP);
            p.Shield = 20;
            refill.更新数据(99);
            Assert.Equal(20, p.Shield);
        }
    }
}
