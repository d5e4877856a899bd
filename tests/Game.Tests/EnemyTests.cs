/*
 * Uses SceneTest's scene helpers to check enemy spawning, pathing, combat, death, summoned bats,
 * FSM reasoning and the AI config reader. Each scene test starts with NewGame and then advances
 * the game with Run scripts such as "frames", "seconds", "press" and "mouse". Assertions find
 * objects by scene path through Find and read private members through Field. Spawn places an enemy
 * and Until steps frames until a condition holds; ActiveRooms lists the live rooms and State reads
 * an enemy's current FSM state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.FSM;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class EnemyTests : SceneTest
    {
        /// <summary>A copy of the enemy prefab at that point, as LevelManager makes one.</summary>
        static Enemy Spawn(float x, float y, int scroll = 2)
        {
            // Its random scroll is by default the shield, which the enemy casts on itself (skills: SkillTests).
            ItemManager.Instance.ScrollList.RemoveAll(id => id != scroll);
            GameObject go = Object.Instantiate(ResourceManager.Load<GameObject>("Enemy-1-1"));
            go.transform.position = new Vector3(x, y, 0);
            return go.GetComponent<Enemy>();
        }

        /// <summary>Frames until done, at most that many seconds.</summary>
        static void Until(Func<bool> done, float seconds)
        {
            // The bound assumes 0.02 s per frame, so 8 seconds allows at most 400 single frames.
            // done is checked before each frame, so a condition already true runs none, and tests
            // that record inside done get one sample per frame.
            for (int i = 0; i < seconds / 0.02f && !done(); i++) Run("frames 1");
        }

        /// <summary>
        /// Only rooms under "Rooms/草地" whose own activeSelf is set are returned.
        /// </summary>
        static GameObject[] ActiveRooms() => Find("Rooms/草地").transform.Cast<Transform>().Select(t => t.gameObject).Where(r => r.activeSelf).ToArray();

        /// <summary>
        /// Reads BaseFSM's private currentState through Field rather than any public accessor.
        /// </summary>
        static StateID State(Enemy e) => Field<FSMState>(e.GetComponent<BaseFSM>(), "currentState").stateID;

        [Fact]
        public void EachRoomSpawnsItsEnemiesAtItsPointsAndTheNextMapRemovesThem()
        {
            NewGame();
            Run("seconds 0.6");
            GameObject[] rooms = ActiveRooms();
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            // Each active room should hold 10 or 11 enemies, so 4 active rooms allow 40 to 44.
            Assert.InRange(enemies.Length, 10 * rooms.Length, 11 * rooms.Length);
            var points = rooms.SelectMany(r => r.transform.Find("guai").Cast<Transform>()).Select(p => p.position).ToList();
            Assert.All(enemies, e => Assert.Contains(e.transform.position, points));
            // Distinct positions show that no spawn point is used twice.
            Assert.Equal(enemies.Length, enemies.Select(e => e.transform.position).Distinct().Count());
            Assert.All(enemies, e => Assert.Matches(@"^Enemy-1-[1-5]\(Clone\)$", e.name));

            Find("ItemManager").GetComponent<RandomMap>().DrawMap();
            Run("frames 1");
            // Destroyed Unity objects compare equal to null through Unity's overloaded ==, which
            // is why this uses == null instead of Assert.Null.
            Assert.All(enemies, e => Assert.True(e == null));
            Run("seconds 0.6");
            // The redrawn map spawns a fresh set, expected to be 40 to 44 enemies.
            Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy").Length, 40, 44);
        }

        [Fact]
        public void EnemyInSightGoesAroundAWallAndHitsThePlayer()
        {
            NewGame();
            Run("seconds 0.6");
            Tilemap walls = Find("Grid/tilemap").GetComponent<Tilemap>();
            // Four wall tiles go into row y=1 at cells x -2..1, using whichever tile the map
            // already holds. The A* graph is rescanned so pathing sees them.
            for (int x = -2; x < 2; x++) walls.SetTile(new Vector3Int(x, 1, 0), walls.cells.Values.First());
            AstarPath.active.Scan();
            Enemy e = Spawn(0, 1);
            Run("frames 1");
            float widest = 0;
            var states = new HashSet<StateID>();
            Until(() =>
            {
                // The widest |x| reached shows whether the enemy went past the wall's ends rather
                // than through it.
                widest = Mathf.Max(widest, Mathf.Abs(e.transform.position.x));
                states.Add(State(e));
                return ThePlayer.Shield < 50;
            }, 8);
            // A single hit is expected to bring the shield from 50 to 38, a loss of 12.
            Assert.Equal(38, ThePlayer.Shield);
            Assert.True(widest > 0.64f, "the wall spans x -0.64..0.64");
            Assert.Contains(StateID.Pursuit, states);
            Assert.Contains(StateID.Attack, states);
            // Ending below y 0.32 means the enemy reached the far side of the wall row.
            Assert.True(e.transform.position.y < 0.32f);
        }

        [Fact]
        public void SwordComboHitsAndKillsAnEnemyThatDissolvesDropsAndCounts()
        {
            NewGame();
            Enemy e = Spawn(0.45f, 0.1f);
            var kills = new List<string>();
            MonoSingleton<MesManager>.instance.checkEvent += (s, a) => kills.Add(a.id);
            // The mouse is set to (1, 0.1) so the player faces the enemy spawned to its right.
            Run("seconds 1.1\nmouse 1 0.1");
            // A zero-damage hit only starts the flash, which is 0.5 right away and back to 0 after
            // 0.15 s.
            e.OnDamage(0);
            Assert.Equal(0.5f, e.GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount"));
            Run("seconds 0.15");
            Assert.Equal(0f, e.GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount"));
            GameObject sword = Find("Player/手/剑");
            Run("press Mouse0\nframes 1");
            // The first press sets the sword's attack counter to 1; a second press within the next
            // 0.6 s moves it to 2.
            Assert.Equal(1, sword.GetComponent<Animator>().GetInteger("attack"));
            Run("frames 8");
            Assert.NotNull(GameObject.Find("挥(Clone)"));
            // One swing takes 7 to 13 from the enemy's 50 HP.
            Assert.InRange(e.HP, 50 - 13, 50 - 7);
            Assert.True(Field<bool>(sword.GetComponent<BaseAttack>(), "初闪"));
            Run("seconds 0.3");
            // The floating number is HP minus 50, which is the negative damage. For example, 41 HP
            // shows "-9".
            Assert.Contains(Find("伤害数字").GetComponentsInChildren<Text>(), t => t.text == (e.HP - 50).ToString());
            Run("seconds 0.6\npress Mouse0\nframes 1");
            Assert.Equal(2, sword.GetComponent<Animator>().GetInteger("attack"));

            // Keeps swinging every 0.1 s for up to 12 s until the enemy's HP reaches 0.
            Until(() =>
            {
                Run("press Mouse0\nseconds 0.1");
                return e.HP <= 0;
            }, 12);
            Assert.True(e.HP <= 0);
            Assert.Equal("消融", e.GetComponent<SpriteRenderer>().material.name);
            // Exactly one checkEvent fires for the kill, carrying the id "Enemy-1".
            Assert.Equal(new[] { "Enemy-1" }, kills);
            Run("seconds 1.5");
            // By 1.5 s after death the enemy object is deactivated, not destroyed, so e is still
            // usable here.
            Assert.False(e.gameObject.activeSelf);
            Assert.Contains(Find("ItemCanvas").GetComponentsInChildren<ItemUI>(), i => i.Item is Scroll);
        }

        [Fact]
        public void GunAttackSpawnsItsConfiguredHit()
        {
            NewGame();
            Enemy e = Spawn(0.45f, 0.1f);
            Run("seconds 0.2");
            // Switches to the gun through AttackManager before aiming and firing, so the same
            // damage range is checked for the gun.
            ThePlayer.GetComponent<AttackManager>().切换武器(Player.WeaponType.枪);
            Run("mouse 1 0.1\nframes 1\npress Mouse0\nframes 10");
            Assert.Equal(1, Find("Player/手/枪").GetComponent<Animator>().GetInteger("attack"));
            Assert.NotNull(GameObject.Find("挥(Clone)"));
            Assert.InRange(e.HP, 50 - 13, 50 - 7);
        }

        [Fact]
        public void EnemyHitsTakeShieldThenHpShowWoundsAndKillThePlayer()
        {
            NewGame();
            Player p = ThePlayer;
            // A 12-point shield is emptied by exactly one hit, so HP stays 100 until the second
            // hit takes 12 and leaves 88.
            p.Shield = 12;
            Spawn(0.35f, 0);
            Until(() => p.Shield == 0, 1);
            Assert.Equal(100, p.HP);
            Until(() => p.HP < 100, 5);
            Assert.Equal(88, p.HP);
            Assert.True(Find("Player/BruiseShow/MinorWound").activeSelf);
            // At 5 HP the next hit kills, which loads the "Anim2d" scene and leaves "LV" at 9 in
            // PlayerPrefs.
            p.HP = 5;
            Until(() => SceneManager.GetActiveScene().name == "Anim2d", 5);
            Assert.Equal("Anim2d", SceneManager.GetActiveScene().name);
            Assert.Equal(9, PlayerPrefs.GetInt("LV"));
        }

        [Fact]
        public void SummonedBatsFollowAttackAnEnemyAndHealTheSummoner()
        {
            NewGame();
            Run("seconds 0.6");
            // The room enemies are cleared so the bats have no target while they gather.
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(g);
            Player p = ThePlayer;
            p.gameObject.AddComponent<召唤蝙蝠>();
            // No bats exist at 4.9 s after the component is added, and three exist by 6.9 s.
            Run("seconds 4.9");
            Assert.Empty(Object.FindObjectsOfType<召唤之蝙蝠>());
            Run("seconds 2");
            召唤之蝙蝠[] bats = Object.FindObjectsOfType<召唤之蝙蝠>();
            Assert.Equal(3, bats.Length);

            p.transform.position = new Vector3(-1.5f, 0, 0);
            // After the player moves, the farthest bat must close in by more than 0.5 within 0.5
            // s.
            float before = bats.Max(b => Vector2.Distance(b.transform.position, p.transform.position));
            Run("seconds 0.5");
            Assert.True(bats.Max(b => Vector2.Distance(b.transform.position, p.transform.position)) < before - 0.5f);

            // A bat that loses its target chases the next one, not the first one's transform.
            召唤之蝙蝠 bat = bats[0];
            Vector3 at = bat.transform.position;
            // The decoy is spawned 0.8 above the bat so the bat locks on to it; it is then moved
            // far away so the bat loses it.
            Enemy decoy = Spawn(at.x, at.y + 0.8f);
            Run("frames 2");
            decoy.transform.position = new Vector3(-1.5f, 6, 0);
            Run("frames 2");
            // HP is set to 50 so the heal from the bats can be measured against the damage they
            // deal.
            p.HP = 50;
            int left = Object.FindObjectsOfType<召唤之蝙蝠>().Length;
            Enemy e = Spawn(at.x, at.y - 0.8f);
            Run("frames 2");
            Assert.Same(e.transform, Field<Transform>(bat, "targetTran"));
            Until(() => e.HP < 50, 3);
            Run("frames 1");
            Assert.True(e.HP < 50);
            // The summoner is expected to gain exactly the HP the enemy lost.
            Assert.Equal(50 - e.HP, p.HP - 50);
            // One bat is expected to vanish per 10 damage, using integer division: 20 damage
            // removes 2 bats and 9 damage removes none.
            Assert.Equal(left - (50 - e.HP) / 10, Object.FindObjectsOfType<召唤之蝙蝠>().Length);
        }

        [Fact]
        public void EnemyStartsIdleAndCastsItsRaceSkillAsSkillTwoBeyondItsScrollsReach()
        {
            NewGame();
            // Out of sight, within hatred; its scroll 冰斩 reaches as far as its attack only.
            Enemy e = Spawn(1.3f, 0, 4);
            Run("frames 2");
            // A new enemy out of sight starts in Idle with the animator's idle flag set.
            Assert.Equal(StateID.Idle, State(e));
            Assert.True(e.animator.GetBool("idle"));
            var states = new HashSet<StateID>();
            Until(() =>
            {
                states.Add(State(e));
                return GameObject.Find("重击(Clone)") != null;
            }, 2);
            Assert.Contains(StateID.SkillTwo, states);
            Assert.False(e.animator.GetBool("idle"));
            // The SkillTwo effect "重击(Clone)" is placed at the enemy's own position.
            Assert.Equal(e.transform.position, GameObject.Find("重击(Clone)").transform.position);
        }

        [Fact]
        public void ReasonTakesTheFirstTriggerThatFires()
        {
            NewGame();
            Enemy e = Spawn(1.5f, 0);
            Run("frames 2");
            // The maps are added with IsTetanic before NoHealth, so when both triggers fire the
            // test expects the earlier map to win.
            var pursuit = new AI.FSM.PursuitState();
            pursuit.AddMap(TriggerID.IsTetanic, StateID.Tetanic);
            pursuit.AddMap(TriggerID.NoHealth, StateID.Dead);
            pursuit.Reason(e.GetComponent<BaseFSM>());
            // With neither trigger true, Reason leaves the enemy in its current Idle state.
            Assert.Equal(StateID.Idle, State(e));
            e.IsTetanic = true;
            e.HP = 0;
            pursuit.Reason(e.GetComponent<BaseFSM>());
            Assert.Equal(StateID.Tetanic, State(e));
            // With no target, SawTarget does not fire.
            e.GetComponent<BaseFSM>().targetTF = null;
            Assert.False(new SawTargetTrigger().HandleTrigger(e.GetComponent<BaseFSM>()));
        }

        [Fact]
        public void ConfigReaderGivesEachSectionItsTriggersInFileOrder()
        {
            // Reads the "_AI_01" configuration directly; this needs no scene.
            Dictionary<string, Dictionary<string, string>> map = AIConfigurationReaderFactory.GetMap("_AI_01");
            Assert.Equal(new[] { "Idle", "Pursuit", "Attack", "SkillOne", "SkillTwo", "Tetanic", "Happy", "Dead" }, map.Keys);
            // Trigger keys keep the order in which the file lists them, and "Dead" has none.
            Assert.Equal(new[] { "NoHealth", "IsTetanic", "KilledTarget", "CanSkillOne", "CanSkillTwo", "CanAttack", "SawTarget" }, map["Idle"].Keys);
            Assert.Equal("Pursuit", map["Idle"]["SawTarget"]);
            Assert.Equal("Idle", map["Pursuit"]["MissingTarget"]);
            Assert.Empty(map["Dead"]);
        }

        [Fact]
        public void DefenceComesOffEachHitFirst()
        {
            NewGame();
            Enemy e = Spawn(1.5f, 0);
            Run("frames 1");
            e.Defence = 5;
            // With defence 5, a 12 hit deals 7. A 3 hit reports -2 but leaves HP at 43, so a
            // negative result does not heal.
            Assert.Equal((7, false), e.OnDamage(12));
            Assert.Equal((-2, false), e.OnDamage(3));
            Assert.Equal(43, e.HP);
            // A 48 hit on 43 HP reports the 43 actually removed and true for the kill. A further
            // hit on the dead enemy gives (0, false).
            Assert.Equal((43, true), e.OnDamage(48));
            Assert.Equal((0, false), e.OnDamage(48));

            Player p = ThePlayer;
            p.Defence = 5;
            // The player's result is not negative: a 3 hit against defence 5 deals 0 and leaves
            // the 50 shield intact. A 12 hit then takes 7 from the shield.
            Assert.Equal((0, false), p.OnDamage(3));
            Assert.Equal(50, p.Shield);
            Assert.Equal((7, false), p.OnDamage(12));
            Assert.Equal(43, p.Shield);
        }

        [Fact]
        public void LevelManagerTakesEachPointOnceWhateverItHasAndAfterAReEnable()
        {
            NewGame();
            Run("seconds 0.6");
            GameObject room = ActiveRooms()[0];
            // Toggling the room off and on checks that re-enabling does not spawn a second set, as
            // the 10..11 count below shows.
            room.SetActive(false);
            room.SetActive(true);
            var few = new GameObject("few");
            var none = new GameObject("none");
            // Each new level gets a "guai" child; only "few" receives 5 points, placed at x 0..4
            // and y 5.
            foreach (GameObject level in new[] { few, none }) new GameObject("guai").transform.SetParent(level.transform, false);
            for (int i = 0; i < 5; i++)
            {
                Transform point = new GameObject("点").transform;
                point.SetParent(few.transform.GetChild(0), false);
                point.localPosition = new Vector3(i, 5, 0);
            }
            // Sets LevelManager's private enemySummonPositions to an empty list before the
            // component runs.
            foreach (GameObject level in new[] { few, none }) Play.Scenes.Set(level.AddComponent<LevelManager>(), "enemySummonPositions", new List<Transform>());
            Run("seconds 0.6");
            // Reads each LevelManager's private SummonedMonsters list.
            List<GameObject> Spawned(GameObject level) => Field<List<GameObject>>(level.GetComponent<LevelManager>(), "SummonedMonsters");
            Assert.Equal(5, Spawned(few).Select(e => e.transform.position).Distinct().Count());
            Assert.Equal(5, Spawned(few).Count);
            Assert.Empty(Spawned(none));
            Assert.InRange(Spawned(room).Count, 10, 11);
            Assert.Equal(Spawned(room).Count, Spawned(room).Select(e => e.transform.position).Distinct().Count());
        }
    }
}
