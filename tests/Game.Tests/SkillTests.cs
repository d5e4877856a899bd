using System.Linq;
using Skill;
using Skill.SkillConfigCreater;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs 12, 13, 14 and 24: skills cast from the skill bar, their deployers and impacts, and buffs.</summary>
    public class SkillTests : SceneTest
    {
        static BuffManager Buffs => ThePlayer.GetComponent<BuffManager>();

        /// <summary>count of scroll id into the first skill slot (key 1).</summary>
        static void Put(int id, int count = 1)
        {
            SkillSlot slot = Find("Canvas/SkillPanal/技能栏1/技能格1").GetComponent<SkillSlot>();
            for (int i = 0; i < count; i++) slot.StoreItem(ItemManager.Instance.GetItemByID(id));
        }

        static GameObject Live(string prefab) => GameObject.Find(prefab + "(Clone)");

        [Fact]
        public void ScrollPutInASkillSlotShowsOnTheOuterBarAndEachCastUsesOne()
        {
            NewGame();
            knapsack.Instence.StoreItem(ItemManager.Instance.GetItemByID(2));
            knapsack.Instence.StoreItem(ItemManager.Instance.GetItemByID(2));
            Run("press Q\nframes 1\nclick Canvas/KnaspickPanal/格子/格1\nframes 1\nclick Canvas/SkillPanal/技能栏1/技能格1\npress Q\nframes 1");
            ItemUI cell = Find("Canvas/外置技能栏/one").transform.GetChild(0).GetComponent<ItemUI>();
            Assert.Equal("护盾卷轴", cell.Item.Name);
            Assert.Equal(2, cell.num);
            Assert.Equal("Img/Scroll/护盾卷轴", cell.GetComponent<Image>().sprite.name);

            Run("press Alpha1\nframes 1");
            Assert.Equal(1, cell.num);
            Run("seconds 1\npress Alpha1\nframes 1");
            Assert.Equal(0, cell.num);
            Assert.Null(cell.GetComponent<Image>().sprite);
            Assert.Equal(1, Find("Canvas/SkillPanal/技能栏1/技能格1").transform.childCount);
        }

        [Fact]
        public void BuffScrollRaisesTheCastersShieldAtItsAnimationEvent()
        {
            NewGame();
            Put(2);
            ThePlayer.Shield = 10;
            Run("press Alpha1\nframes 3");
            Assert.True(ThePlayer.GetComponent<Animator>().GetBool("瞬发技能"));
            Assert.Equal(10, ThePlayer.Shield);
            Run("frames 10");
            Assert.Equal(30, ThePlayer.Shield);
            Assert.False(ThePlayer.GetComponent<Animator>().GetBool("瞬发技能"));
            Run("seconds 1");
            Assert.Null(Live("护盾"));
        }

        [Fact]
        public void ScopeScrollShowsTheSelectorAtTheMouseLeftButtonCastsThereRightButtonCancels()
        {
            NewGame();
            Put(3, 2);
            Run("mouse 1 1\npress Alpha1\nframes 2");
            Transform selector = ThePlayer.transform.Find("Selector");
            Assert.Equal(new Vector3(1, 1), selector.position);
            Run("mouse -1 1.5\nframes 1\npress Mouse1\nframes 1\nseconds 1");
            Assert.False(selector.gameObject.activeSelf);
            Assert.Null(Live("雷暴"));

            Run("press Alpha1\nframes 1\nmouse 1 -1\nframes 2\npress Mouse0\nframes 30");
            Assert.False(selector.gameObject.activeSelf);
            Assert.Equal(new Vector3(1, -1 + 0.265f), Live("雷暴").transform.position);
            Assert.Equal(100, ThePlayer.HP);
        }

        [Fact]
        public void BulletAndMeleeScrollsStartAtTheCasterWhereverItStands()
        {
            NewGame();
            Put(1);
            Run("down D\nframes 20\nup D\nframes 2\nmouse 2 -1\npress Alpha1\nframes 12");
            Vector3 start = ThePlayer.transform.position + new Vector3(0, 0.265f);
            Assert.InRange(Live("火球").transform.position.x, start.x, start.x + 0.25f);
            Put(7);
            Run("seconds 1\npress Alpha1\nframes 8");
            Assert.Equal(start, Live("重击").transform.position);
        }

        [Fact]
        public void TrackingBulletFliesItsWholeWayPastTheSkillDurationThenReturnsToThePool()
        {
            NewGame();
            Put(6, 2);
            Run("mouse 3 0\npress Alpha1\nframes 11");
            GameObject bolt = Live("冰锥");
            Run("seconds 0.35");
            Assert.InRange(bolt.transform.position.x, 1.65f, 1.85f);
            Run("seconds 0.1");
            Assert.False(bolt.activeSelf);
            Run("seconds 1\npress Alpha1\nframes 12");
            Assert.Same(bolt, Live("冰锥"));
        }
        [Fact]
        public void BuffsTickRefreshTakeTurnsOnTheIconShowTheirEffectAndExpireUnlessTheyLastTheLevel()
        {
            NewGame();
            Player p = ThePlayer;
            p.MaxShield = p.Shield = 0;
            SpriteRenderer icon = p.transform.Find("Buffs").GetComponent<SpriteRenderer>();
            var burn = new BurnBuff { pic = new Sprite { name = "burn" } };
            var shock = new LightningBuff { pic = new Sprite { name = "shock" } };
            Buffs.AddBuff(burn);
            Assert.Equal(90, p.HP);
            Assert.Same(burn.pic, icon.sprite);
            Run("seconds 2.5");
            Assert.Equal(70, p.HP);
            Buffs.AddBuff(new BurnBuff());
            Buffs.AddBuff(shock);
            Buffs.AddBuff(new FrozenBuff(BuffContinuousType.OneLv));
            Assert.Equal(new[] { 2, 4, 103 }, Buffs.buffBase.Keys);
            Assert.True(p.IsLightning && p.IsFrozen);
            Assert.Equal("Lightning(Clone)", p.transform.Find("Buffs").GetChild(0).name);
            Assert.Equal(70, p.HP);
            Run("frames 2");
            Assert.Same(shock.pic, icon.sprite);
            Run("seconds 2");
            Assert.NotSame(shock.pic, icon.sprite);
            Run("seconds 3");
            Assert.Equal(20, p.HP);
            Assert.Equal(new[] { 103 }, Buffs.buffBase.Keys);
            Assert.False(p.IsLightning);
            Assert.True(p.IsFrozen);
            Assert.Equal(0, p.transform.Find("Buffs").childCount);
            Run("seconds 2");
            Assert.Equal(20, p.HP);
        }

        [Fact]
        public void BleedingHurtsItsParentAtOnceThenEveryTwoSeconds()
        {
            NewGame();
            ThePlayer.MaxShield = ThePlayer.Shield = 0;
            var bleed = new GameObject("流血");
            bleed.SetActive(false);
            bleed.AddComponent<流血>();
            bleed.transform.SetParent(ThePlayer.transform);
            bleed.SetActive(true);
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
            data.damageMode = data.damageModeCreate("Reply+Damage+Shield+BurnT+BurnS+FrozenT+FrozenS+LightningT+LightningS+RetardT+RetardS+VertigoS+Air+");
            Assert.Equal(new[] { "Damage", "Shield", "BurnT", "BurnS", "FrozenT", "FrozenS", "LightningT", "LightningS", "RetardT", "RetardS", "VertigoS" },
                DeployerConfigFactory.CreateImpactEffects(data).Select(i => i.GetType().Name.Replace("Impact", "")));

            data.skillOwner = ThePlayer.gameObject;
            data.selectorType = SelectorType.Selfor;
            Assert.Equal(new[] { data.skillOwner }, DeployerConfigFactory.CreateAttackSelector(data).SelectTarget(data, null));
            data.selectorType = SelectorType.Sector;
            data.skillAttackDistance = 2;
            data.skillAttackAngle = 90;
            data.skillAttackTargetTags = new[] { "Player" };
            Transform from = new GameObject("from").transform;
            from.position = new Vector3(-1, 0.5f);
            IAttackSelector sector = DeployerConfigFactory.CreateAttackSelector(data);
            Assert.Equal(new[] { data.skillOwner }, sector.SelectTarget(data, from));
            from.position = new Vector3(-1, 1.5f);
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
            Assert.NotSame(a, b);
            a.GetComponent<BulletSkillDeployer>().BulletHP = 0.5f;
            pool.CollectObject(a);
            Assert.False(a.activeSelf);
            Assert.Same(a, pool.CreateObject("火球", prefab, new Vector3(2, 1), Quaternion.identity, second));
            Assert.True(a.activeSelf);
            Assert.Equal(new Vector3(2, 1), a.transform.position);
            Assert.Same(second, a.GetComponent<SkillDeployer>().SkillData);
            Assert.Equal(3, a.GetComponent<BulletSkillDeployer>().BulletHP);
            pool.CollectObject(b, 0.5f);
            Run("seconds 0.4");
            Assert.True(b.activeSelf);
            Run("seconds 0.2");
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
            manager.Summonerses = new System.Collections.Generic.List<TemSummonManager.Summoners>
                { new TemSummonManager.Summoners { summonCount = 3, SummonType = 2, time = 0.1f, SummonTarget = target } };
            Run("mouse 3 0\nframes 1");
            manager.BeSummon(1, null);
            Run("seconds 0.5");
            GameObject[] summoned = Object.FindObjectsOfType<SpriteRenderer>().Select(r => r.gameObject).Where(g => g.name == "Lightning(Clone)").ToArray();
            Assert.Equal(3, summoned.Length);
            Assert.All(summoned, g => Assert.Equal(new Vector3(1.5f, 0), g.transform.position));
            SkillData data = Play.Scenes.NewSkillData();
            data.skillID = 1;
            manager.BeganSummon(data);
            data.skillID = 0;
            manager.BeganSummon(data);
            Run("seconds 0.5");
            Assert.Equal(6, Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name == "Lightning(Clone)"));
        }
    }
}
