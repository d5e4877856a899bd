/*
 * Tests skills cast from the skill bar and by enemies, the selectors, impacts and pooled deployers
 * they create, and buffs on player and enemies, all in the running game scene. Put stacks
 * catalogue scrolls into the slot reached by key 1. Spawn narrows the item manager's scroll list
 * to one id before instantiating an enemy. Live finds an active clone by name, and Until steps
 * single frames until a condition holds or a time limit passes. Assertions follow on health,
 * shield, speed, status flags, buff children and pool reuse.
 */
using System.Linq;
using Skill;
using Skill.SkillConfigCreater;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Skills cast from the skill bar, their deployers and impacts, and buffs.</summary>
    public class SkillTests : SceneTest
    {
        /// <summary>
        /// Looked up anew on each use, through the tagged player.
        /// </summary>
        static BuffManager Buffs => ThePlayer.GetComponent<BuffManager>();

        /// <summary>count of scroll id into the first skill slot (key 1).</summary>
        static void Put(int id, int count = 1)
        {
            SkillSlot slot = Find("Canvas/SkillPanal/技能栏1/技能格1").GetComponent<SkillSlot>();
            // StoreItem once per count stacks the scroll in slot 1.
            for (int i = 0; i < count; i++) slot.StoreItem(ItemManager.Instance.GetItemByID(id));
        }

        /// <summary>
        /// GameObject.Find sees only active objects, so a pooled instance that was collected is not
        /// found.
        /// </summary>
        static GameObject Live(string prefab) => GameObject.Find(prefab + "(Clone)");

        /// <summary>An enemy at that point whose random scroll is scroll id.</summary>
        static Enemy Spawn(float x, float y, int scroll = 2)
        {
            // Every other id is removed from the shared ScrollList, so the enemy can only draw
            // this scroll for the rest of the test.
            ItemManager.Instance.ScrollList.RemoveAll(id => id != scroll);
            GameObject go = Object.Instantiate(ResourceManager.Load<GameObject>("Enemy-1-1"));
            go.transform.position = new Vector3(x, y);
            return go.GetComponent<Enemy>();
        }

        static void Until(System.Func<bool> done, float seconds)
        {
            // Steps one 0.02-second frame at a time; seconds 1 allows up to 50 frames, fewer once
            // done is true. Running out of time does not fail here, only the asserts after it.
            for (int i = 0; i < seconds / 0.02f && !done(); i++) Run("frames 1");
        }

        [Fact]
        public void ScrollPutInASkillSlotShowsOnTheOuterBarAndEachCastUsesOne()
        {
            NewGame();
            knapsack.Instence.StoreItem(ItemManager.Instance.GetItemByID(2));
            knapsack.Instence.StoreItem(ItemManager.Instance.GetItemByID(2));
            // Two shield scrolls go into the bag. Q opens it, the first cell is clicked, skill
            // slot 1 is clicked, and Q closes it.
            Run("press Q\nframes 1\nclick Canvas/KnaspickPanal/格子/格1\nframes 1\nclick Canvas/SkillPanal/技能栏1/技能格1\npress Q\nframes 1");
            ItemUI cell = Find("Canvas/外置技能栏/one").transform.GetChild(0).GetComponent<ItemUI>();
            Assert.Equal("护盾卷轴", cell.Item.Name);
            // The outer bar mirrors slot 1: same item, a count of 2, same sprite.
            Assert.Equal(2, cell.num);
            Assert.Equal("Img/Scroll/护盾卷轴", cell.GetComponent<Image>().sprite.name);

            ThePlayer.Shield = 10;
            Run("press Alpha1\nframes 1");
            Assert.Equal(1, cell.num);
            Assert.True(ThePlayer.GetComponent<Animator>().GetBool("瞬发技能"));
            Run("seconds 0.3");
            // Shield was 10 and one cast raises it to 30 after 0.3 seconds, so the scroll adds 20.
            Assert.Equal(30, ThePlayer.Shield);
            Assert.False(ThePlayer.GetComponent<Animator>().GetBool("瞬发技能"));
            Run("seconds 1\npress Alpha1\nframes 1");
            Assert.Equal(0, cell.num);
            Assert.Null(cell.GetComponent<Image>().sprite);
            // The second cast empties the stack: count 0, no sprite, and a single child left in
            // the slot.
            Assert.Equal(1, Find("Canvas/SkillPanal/技能栏1/技能格1").transform.childCount);
        }

        [Fact]
        public void ScopeScrollShowsTheSelectorAtTheMouseLeftButtonCastsThereRightButtonCancels()
        {
            NewGame();
            Put(3, 2);
            Run("mouse 1 1\npress Alpha1\nframes 2");
            Transform selector = ThePlayer.transform.Find("Selector");
            // The selector appears exactly at the pointer, (1, 1).
            Assert.Equal(new Vector3(1, 1), selector.position);
            Run("mouse -1 1.5\nframes 1\npress Mouse1\nframes 1\nseconds 1");
            Assert.False(selector.gameObject.activeSelf);
            // The right button hides the selector without casting, so no 雷暴 exists and the second
            // scroll stays for the next cast.
            Assert.Null(Live("雷暴"));

            // Each of two enemies in the storm takes the suit-doubled damage once, and is shocked.
            Enemy[] enemies = { Spawn(1, -0.9f), Spawn(1.2f, -0.7f) };
            // The subscriber doubles every skill damage value v and returns true with it.
            MonoSingleton<EventManager>.instance.SubscribeToSuitEvent(SuitEventType.SkillDamageEvent, (o, t, v, e, s) => (v * 2, true));
            Run("press Alpha1\nframes 1\nmouse 1 -1\nframes 2\npress Mouse0\nframes 30");
            Assert.False(selector.gameObject.activeSelf);
            // The left button casts at the last pointer point, (1, -1). The storm appears 0.265
            // above it.
            Assert.Equal(new Vector3(1, -1 + 0.265f), Live("雷暴").transform.position);
            Until(() => enemies[0].HP < 50, 1);
            Run("frames 1");
            // A frame past the first hit, both enemies are at 20, hit once each. The caster stays
            // at 100.
            Assert.All(enemies, e => Assert.Equal(20, e.HP));
            Assert.All(enemies, e => Assert.True(e.IsLightning));
            Assert.All(enemies, e => Assert.Equal("Lightning(Clone)", e.transform.Find("Buffs").GetChild(0).name));
            Assert.Equal(100, ThePlayer.HP);
        }

        [Fact]
        public void BulletScrollHitsAnEnemyBurstsReturnsToThePoolAndBurnsIt10ASecondUntilTheBuffExpires()
        {
            NewGame();
            Enemy e = Spawn(1.2f, 0.25f);
            // Health is raised to 200 so the hit and the burn can be counted.
            e.HP = 200;
            Put(1);
            Run("mouse 1.2 0.25\npress Alpha1\nframes 11");
            GameObject ball = Live("火球");
            Until(() => ball.GetComponent<Animator>().GetBool("boom"), 1);
            float x = ball.transform.position.x;
            Run("frames 6");
            Assert.Equal(x, ball.transform.position.x);
            // Once boom is set the ball stops, and the hit has taken 30 (200 to 170).
            Assert.Equal(170, e.HP);
            Run("frames 10");
            // Ten frames later the ball is back in the pool, inactive.
            Assert.False(ball.activeSelf);
            Run("seconds 5");
            // Five seconds of burn take 50 more, 10 a second, to 120. The buff then expires, and
            // the next two seconds leave health unchanged.
            Assert.Equal(120, e.HP);
            Assert.Empty(e.GetComponent<BuffManager>().buffBase);
            Run("seconds 2");
            Assert.Equal(120, e.HP);
        }

        [Fact]
        public void AttackScrollHitsTheEnemyInReachWhichFrozenDoesNotActAndSlowedRunsSlower()
        {
            NewGame();
            Enemy e = Spawn(0.45f, 0);
            Put(4);
            Run("mouse 1 0\npress Alpha1");
            Until(() => e.HP < 50, 1);
            Assert.Equal(25, e.HP);
            Assert.True(e.IsFrozen);
            // The enemy 0.45 away is within reach. One hit leaves 25, freezes it and, through a
            // Retard buff child, slows it to 0.7.
            Assert.Equal(0.7f, e.runSpeed, 3);
            Assert.Equal("Retard(Clone)", e.transform.Find("Buffs").GetChild(0).name);
            Animator anim = e.GetComponent<Animator>();
            System.Func<bool> acting = () => anim.GetBool("attack") || anim.GetBool("瞬发技能");
            Until(acting, 4.5f);
            // The first wait of up to 4.5 seconds ends with the enemy still frozen.
            Assert.True(e.IsFrozen);
            Until(acting, 3);
            Assert.False(e.IsFrozen);
            Assert.Equal(1, e.runSpeed, 3);
            // Within 3 more seconds the freeze ends, speed returns to 1, and the enemy acts.
            Assert.True(acting());
        }

        [Fact]
        public void EnemyCastsItsScrollOnThePlayerAfterItsWarningMarkerAndItsStunStopsIt()
        {
            NewGame();
            Enemy e = Spawn(1, 0, 5);
            Transform marker = e.transform.Find("SkillSelector");
            // The enemy drawing scroll 5 detaches its SkillSelector and puts it on the player as a
            // warning, checked at the player's position.
            Until(() => marker.parent == null, 5);
            Vector3 at = ThePlayer.transform.position;
            Assert.Equal(at, marker.position);
            Assert.Null(Live("震地"));
            int shield = ThePlayer.Shield;
            Until(() => !marker.gameObject.activeSelf, 1);
            Assert.Same(e.transform, marker.parent);
            // When the marker hides it is parented back to the enemy. 震地 then appears 0.265 above
            // the marked point.
            Assert.Equal(at + new Vector3(0, 0.265f), Live("震地").transform.position);
            Until(() => ThePlayer.Shield < shield, 1);
            Assert.Equal(shield - 30, ThePlayer.Shield);
            Assert.True(e.IsVertigo);
            // The blow takes 30 from the shield. The test then expects the enemy itself stunned
            // and unable to act.
            Assert.False(e.IsCanAction);
        }

        [Fact]
        public void BulletAndMeleeScrollsStartAtTheCasterWhereverItStands()
        {
            NewGame();
            Put(1);
            Run("down D\nframes 20\nup D\nframes 2\nmouse 2 -1\npress Alpha1\nframes 12");
            Vector3 start = ThePlayer.transform.position + new Vector3(0, 0.265f);
            // After walking right and stopping, 火球 starts at the player plus the 0.265 lift, at
            // most 0.25 further along x after 12 frames.
            Assert.InRange(Live("火球").transform.position.x, start.x, start.x + 0.25f);
            Put(7);
            Run("seconds 1\npress Alpha1\nframes 8");
            // An enemy near by may cast its race skill, a 重击 too.
            Assert.Contains(Object.FindObjectsOfType<MeleeSkillDeployer>(), d => d.transform.position == start);
        }

        [Fact]
        public void EnemyBulletScrollStartsAtTheEnemy()
        {
            NewGame();
            Enemy e = Spawn(1.2f, 0.6f, 1);
            Until(() => Live("火球") != null, 8);
            // An enemy drawing scroll 1 fires 火球 within eight seconds, starting within 0.1 of
            // itself.
            Assert.True(Vector2.Distance(e.transform.position, Live("火球").transform.position) < 0.1f);
        }

        [Fact]
        public void EnemyRaceSkillInItsThirdSlotIsABlowThatSlowsThePlayer()
        {
            NewGame();
            Enemy e = Spawn(0.45f, 0);
            Run("seconds 1.1");
            // After 1.1 seconds SkillTwo is called directly on the enemy standing 0.45 away.
            e.SkillTwo();
            Until(() => ThePlayer.Shield < 50, 1);
            Assert.Equal(35, ThePlayer.Shield);
            // The blow leaves the shield at 35 and cuts the player's run speed from 2 to 1.7.
            Assert.Equal(1.7f, ThePlayer.runSpeed, 3);
        }

        [Fact]
        public void TrackingBulletFliesItsWholeWayPastTheSkillDurationThenReturnsToThePool()
        {
            NewGame();
            Put(6, 2);
            Run("mouse 3 0\npress Alpha1\nframes 11");
            GameObject bolt = Live("冰锥");
            Run("seconds 0.35");
            // 0.35 seconds after the cast, 冰锥 is between 1.65 and 1.85 along x on its way toward
            // the pointer.
            Assert.InRange(bolt.transform.position.x, 1.65f, 1.85f);
            Run("seconds 0.1");
            // 0.1 seconds later it has gone back to the pool.
            Assert.False(bolt.activeSelf);
            Run("seconds 1\npress Alpha1\nframes 12");
            // The next cast gets the same object back from the pool.
            Assert.Same(bolt, Live("冰锥"));
        }
        [Fact]
        public void BuffsTickRefreshTakeTurnsOnTheIconShowTheirEffectAndExpireUnlessTheyLastTheLevel()
        {
            NewGame();
            Player p = ThePlayer;
            // With no shield, burns and bleeds hit HP directly. Adding a burn takes 10 at once
            // (90).
            p.MaxShield = p.Shield = 0;
            SpriteRenderer icon = p.transform.Find("Buffs").GetComponent<SpriteRenderer>();
            var burn = new BurnBuff { pic = new Sprite { name = "burn" } };
            var shock = new LightningBuff { pic = new Sprite { name = "shock" } };
            Buffs.AddBuff(burn);
            Assert.Equal(90, p.HP);
            Assert.Same(burn.pic, icon.sprite);
            Run("seconds 2.5");
            // After 2.5 seconds the burn has taken 20 more (70).
            Assert.Equal(70, p.HP);
            Buffs.AddBuff(new BurnBuff());
            Buffs.AddBuff(shock);
            Buffs.AddBuff(new FrozenBuff(BuffContinuousType.OneLv));
            // A second BurnBuff refreshes the first rather than adding an entry, so three keys
            // remain. HP stays at 70, with no instant hit from the refresh.
            Assert.Equal(new[] { 2, 4, 103 }, Buffs.buffBase.Keys);
            Assert.True(p.IsLightning && p.IsFrozen);
            Assert.Equal("Lightning(Clone)", p.transform.Find("Buffs").GetChild(0).name);
            Assert.Equal(70, p.HP);
            Run("frames 2");
            Assert.Same(shock.pic, icon.sprite);
            Run("seconds 2");
            // The icon shows the lightning sprite, then moves on to another buff's.
            Assert.NotSame(shock.pic, icon.sprite);
            Run("seconds 3");
            Assert.Equal(20, p.HP);
            // Five seconds later HP is 20, 50 more off. Only the one-level frozen buff, key 103,
            // remains, and the lightning child is gone.
            Assert.Equal(new[] { 103 }, Buffs.buffBase.Keys);
            Assert.False(p.IsLightning);
            Assert.True(p.IsFrozen);
            Assert.Equal(0, p.transform.Find("Buffs").childCount);
            Run("seconds 2");
            // The remaining frozen buff does no damage.
            Assert.Equal(20, p.HP);
        }

        [Fact]
        public void BleedBuffTakenOffBeforeItsTimeTicksNoMore()
        {
            NewGame();
            var bleed = new BleedBuff();
            Buffs.AddBuff(bleed);
            Run("seconds 1.1");
            Assert.Equal(90, ThePlayer.HP);
            // After 1.1 seconds the bleed has taken 10. Removing it stops any further damage.
            Buffs.RemoveBuff(bleed);
            Run("seconds 3");
            Assert.Equal(90, ThePlayer.HP);
        }

        [Fact]
        public void BleedingHurtsItsParentAtOnceThenEveryTwoSeconds()
        {
            NewGame();
            ThePlayer.MaxShield = ThePlayer.Shield = 0;
            var bleed = new GameObject("流血");
            // Built inactive so 流血 is parented to the player before its start-up runs on
            // activation.
            bleed.SetActive(false);
            bleed.AddComponent<流血>();
            bleed.transform.SetParent(ThePlayer.transform);
            bleed.SetActive(true);
            // Activation hurts 10 at once. There is nothing more at 1.5 seconds, and 10 again by
            // 2.5 seconds.
            Assert.Equal(90, ThePlayer.HP);
            Run("seconds 1.5");
            Assert.Equal(90, ThePlayer.HP);
            Run("seconds 1");
            Assert.Equal(80, ThePlayer.HP);
        }

        [Fact]
        public void FactoryMakesTheSelectorOfItsTypeAndOneImpactForEachModeThatHasOne()
        {
            NewGame();
            SkillData data = Play.Scenes.NewSkillData();
            // The string names 13 modes, but only 11 produce an impact: Reply and Air give none.
            // The rest keep the string's order.
            data.damageMode = data.damageModeCreate("Reply+Damage+Shield+BurnT+BurnS+FrozenT+FrozenS+LightningT+LightningS+RetardT+RetardS+VertigoS+Air+");
            Assert.Equal(new[] { "Damage", "Shield", "BurnT", "BurnS", "FrozenT", "FrozenS", "LightningT", "LightningS", "RetardT", "RetardS", "VertigoS" },
                DeployerConfigFactory.CreateImpactEffects(data).Select(i => i.GetType().Name.Replace("Impact", "")));

            data.skillOwner = ThePlayer.gameObject;
            data.selectorType = SelectorType.Selfor;
            // Selfor returns the owner alone, even with a null origin.
            Assert.Equal(new[] { data.skillOwner }, DeployerConfigFactory.CreateAttackSelector(data).SelectTarget(data, null));
            data.selectorType = SelectorType.Sector;
            data.skillAttackDistance = 2;
            data.skillAttackAngle = 90;
            data.skillAttackTargetTags = new[] { "Player" };
            Transform from = new GameObject("from").transform;
            from.position = new Vector3(-1, 0.5f);
            IAttackSelector sector = DeployerConfigFactory.CreateAttackSelector(data);
            // A sector of length 2 and 90 degrees that picks Player-tagged targets: from (-1, 0.5)
            // it selects the player.
            Assert.Equal(new[] { data.skillOwner }, sector.SelectTarget(data, from));
            from.position = new Vector3(-1, 1.5f);
            // From (-1, 1.5) and from (1, 0) it selects nothing.
            Assert.Empty(sector.SelectTarget(data, from));
            from.position = new Vector3(1, 0);
            Assert.Empty(sector.SelectTarget(data, from));
        }

        [Fact]
        public void PoolHandsOutACollectedObjectAgainWithItsNewDataAndReset()
        {
            NewGame();
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Skill/火球");
            SkillData first = Play.Scenes.NewSkillData(), second = Play.Scenes.NewSkillData();
            GameObjectPool pool = GameObjectPool.instance;
            GameObject a = pool.CreateObject("火球", prefab, new Vector3(1, 0), Quaternion.identity, first);
            GameObject b = pool.CreateObject("火球", prefab, new Vector3(1, 0), Quaternion.identity, first);
            // With nothing collected, two requests give two distinct objects.
            Assert.NotSame(a, b);
            a.GetComponent<BulletSkillDeployer>().BulletHP = 0.5f;
            pool.CollectObject(a);
            Assert.False(a.activeSelf);
            // Collecting a disables it. The next request reuses a at the new position, with second
            // as its data.
            Assert.Same(a, pool.CreateObject("火球", prefab, new Vector3(2, 1), Quaternion.identity, second));
            Assert.True(a.activeSelf);
            Assert.Equal(new Vector3(2, 1), a.transform.position);
            Assert.Same(second, a.GetComponent<SkillDeployer>().SkillData);
            // Reuse also resets BulletHP from the 0.5 set above to 3.
            Assert.Equal(3, a.GetComponent<BulletSkillDeployer>().BulletHP);
            pool.CollectObject(b, 0.5f);
            Run("seconds 0.4");
            Assert.True(b.activeSelf);
            Run("seconds 0.2");
            // A delayed collect of 0.5 seconds leaves b active at 0.4 seconds and inactive by 0.6.
            Assert.False(b.activeSelf);
            pool.ClearAll();
            Assert.False(a.activeSelf);
        }

        [Fact]
        public void TemSummonManagerSpawnsItsSummonsThroughTheSummonerPrefab()
        {
            NewGame();
            var manager = new GameObject("summons", typeof(TemSummonManager)).GetComponent<TemSummonManager>();
            GameObject target = Resources.Load<GameObject>("Prefabs/Buff/Lightning");
            // One summoner entry: three Lightning prefabs, type 2, 0.1 seconds apart.
            manager.Summonerses = new System.Collections.Generic.List<TemSummonManager.Summoners>
                { new TemSummonManager.Summoners { summonCount = 3, SummonType = 2, time = 0.1f, SummonTarget = target } };
            Run("mouse 3 0\nframes 1");
            manager.BeSummon(1, null);
            Run("seconds 0.5");
            GameObject[] summoned = Object.FindObjectsOfType<SpriteRenderer>().Select(r => r.gameObject).Where(g => g.name == "Lightning(Clone)").ToArray();
            Assert.Equal(3, summoned.Length);
            // BeSummon(1, null) with the pointer at x = 3 places all three at (1.5, 0).
            Assert.All(summoned, g => Assert.Equal(new Vector3(1.5f, 0), g.transform.position));
            SkillData data = Play.Scenes.NewSkillData();
            data.skillID = 1;
            manager.BeganSummon(data);
            data.skillID = 0;
            manager.BeganSummon(data);
            Run("seconds 0.5");
            // Only one of the two BeganSummon calls, with skillID 1 and 0, adds three more, for 6
            // in all.
            Assert.Equal(6, Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name == "Lightning(Clone)"));
        }
    }
}
