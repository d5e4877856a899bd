/*
 * Plays the two boss fights on the stubbed engine and checks their state machines, animator flags,
 * HP and the damage they do. Each fight test starts a new game and uses OpenBossRoom to draw level
 * 10 (fire boss) or 20 (werwolf boss). It then drives the game with Run commands such as "frames
 * 1", "seconds 0.4" and scripted key presses. Until and StatesUntil step one frame at a time and
 * stop without failing when time runs out, so the assertion after them is what fails a test that
 * never reaches its condition. Player life is compared as HP plus shield, 150 at the start of a
 * fight.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Skill;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class BossTests : SceneTest
    {
        /// <summary>The map of that level (a tenth one opens its boss room instead), then the boss's first frame.</summary>
        static BossData OpenBossRoom(int level)
        {
            NewGame();
            RandomMap map = Find("ItemManager").GetComponent<RandomMap>();
            // For example OpenBossRoom(10) sets Lv to 9 before DrawMap, and the fire-boss test
            // then finds a FireBoss under 火焰Boss房.
            map.Lv = level - 1;
            map.DrawMap();
            Run("frames 1");
            // If nothing carries the Boss tag, FindWithTag gives null and the GetComponent call
            // throws, failing the test here.
            return GameObject.FindWithTag("Boss").GetComponent<BossData>();
        }

        /// <summary>Frames until done, at most that many seconds.</summary>
        static void Until(Func<bool> done, float seconds)
        {
            // Each pass is one 0.02 s frame, so 10 seconds allows up to 500 frames; done is
            // checked before every frame, and running out of frames returns quietly.
            for (int i = 0; i < seconds / 0.02f && !done(); i++) Run("frames 1");
        }

        static BossStateID State(BossData boss) => boss.GetComponent<BossFSMBase>().当前状态;

        /// <summary>Frames until done, noting each state the boss passes through.</summary>
        static HashSet<BossStateID> StatesUntil(BossData boss, Func<bool> done, float seconds)
        {
            var states = new HashSet<BossStateID>();
            Until(() =>
            {
                // The state is recorded before done is tested, so the state in which done first
                // holds is included; a state entered and left within one frame is never seen.
                states.Add(State(boss));
                return done();
            }, seconds);
            return states;
        }

        /// <summary>
        /// Damage taken by the shield counts too, so a hit shows even when HP is unchanged.
        /// </summary>
        static int Life(Player p) => p.HP + p.Shield;

        [Fact]
        public void FireBossPursuesChargesIntoAStunThenItsBulletAndMeleeHurtThePlayer()
        {
            BossData boss = OpenBossRoom(10);
            Assert.IsType<FireBoss>(boss);
            Assert.Equal("火焰Boss房", boss.transform.parent.name);
            Player p = ThePlayer;
            // Off the origin: a charge aimed at (0, 0) would follow the A* path instead.
            Run("down D\nframes 4\nup D");
            var states = StatesUntil(boss, () => boss.IsVertigo, 10);
            Assert.True(boss.IsVertigo);
            Assert.Contains(BossStateID.Pursuit, states);
            Assert.Contains(BossStateID.SkillTwo, states);
            Assert.InRange(boss.transform.position.y, -0.5f, -0.3f);
            // From a starting life of 150, between 1 and 50 has been lost by the time of the stun.
            Assert.InRange(Life(p), 100, 149);

            Run("seconds 4");
            // Four seconds on, the boss is idle while IsVertigo is still true.
            Assert.Equal(BossStateID.Idle, State(boss));
            Assert.True(boss.thisAnim.GetBool("idle"));
            Assert.True(boss.IsVertigo);
            Until(() => p.Aggressor != null && p.Aggressor.name == "FireBall(Clone)", 15);
            Assert.Equal("FireBall(Clone)", p.Aggressor.name);
            // The scene switch is checked with the boss's HP still above zero.
            Until(() => SceneManager.GetActiveScene().name == "Anim2d", 3);
            Assert.Equal("Anim2d", SceneManager.GetActiveScene().name);
            Assert.True(boss.HP > 0);
        }

        [Fact]
        public void FireBossAtItsAngryHpRainsFireAndItsDeathLoadsAnim2d()
        {
            BossData boss = OpenBossRoom(10);
            Player p = ThePlayer;
            // Setting HP to 30 alone moves the boss into SkillThr within two frames, invincible
            // until about half a second later.
            boss.HP = 30;
            Run("frames 2");
            Assert.Equal(BossStateID.SkillThr, State(boss));
            Assert.True(boss.IsInvincible);
            Assert.True(boss.thisAnim.GetBool("isangry"));
            Run("seconds 0.5");
            Assert.False(boss.IsInvincible);
            Assert.True(boss.isAngry);
            Assert.NotNull(GameObject.Find("FireMaster(Clone)"));

            // The first fire of the wave: the player stands under it as it falls.
            Until(() => Object.FindObjectsOfType<FireRain>().Length > 0, 1);
            // Single also checks that the first fire of the wave is alone at this moment.
            FireRain fire = Object.FindObjectsOfType<FireRain>().Single();
            p.transform.position = fire.transform.position;
            int life = Life(p);
            Run("seconds 0.4");
            // Between 8 and 48 life is lost in 0.4 s, and the fire leaves Aggressor null.
            Assert.InRange(life - Life(p), 8, 48);
            Assert.Null(p.Aggressor);
            Run("seconds 0.5");
            // The pool's private cache is read by reflection; 0.9 s after the first fire, six
            // pooled fires lie within the room's bounds and the first is inactive again.
            List<GameObject> wave = Field<Dictionary<string, List<GameObject>>>(MonoSingleton<GameObjectPool>.instance, "cache")["FireRain"];
            Assert.Equal(6, wave.Count);
            Assert.All(wave, f => Assert.True(f.transform.position.x >= -4.2f && f.transform.position.x <= 3.83f
                && f.transform.position.y >= -3.88f && f.transform.position.y <= 1.64f));
            Assert.False(fire.gameObject.activeSelf);

            // 50 damage against 30 HP kills the boss; afterwards PlayerPrefs LV reads 9.
            boss.OnDamage(50, p.transform);
            Run("frames 2");
            Assert.Equal(BossStateID.Dead, State(boss));
            Until(() => SceneManager.GetActiveScene().name == "Anim2d", 1.5f);
            Run("frames 1");
            Assert.Equal("Anim2d", SceneManager.GetActiveScene().name);
            Assert.Equal(9, PlayerPrefs.GetInt("LV"));
        }

        [Fact]
        public void WerwolfBossPursuesDashesStrikesWithBleedAndBites()
        {
            BossData boss = OpenBossRoom(20);
            Assert.IsType<WerwolfBoss>(boss);
            Assert.Equal("狼人Boss房", boss.transform.parent.name);
            Player p = ThePlayer;
            BuffManager buffs = p.GetComponent<BuffManager>();
            Run("down D\nframes 4\nup D");
            var states = StatesUntil(boss, () => State(boss) == BossStateID.SkillOne, 3);
            Assert.Contains(BossStateID.Pursuit, states);
            Run("seconds 0.6");
            // Checked 0.6 s after SkillOne begins.
            Assert.InRange(boss.GetComponent<Rigidbody2D>().velocity.magnitude, 4.2f, 4.3f);

            Until(() => buffs.buffBase.ContainsKey(7), 10);
            // 15 through the shield, then 5% of HP at once and each second.
            Assert.Equal(150 - 15 - 5, Life(p));
            Assert.IsType<BleedBuff>(buffs.buffBase[7]);
            Assert.Equal(boss.transform, p.Aggressor);

            Until(() => State(boss) == BossStateID.Attack, 3);
            int life = Life(p);
            Run("seconds 0.4");
            // One bite during 0.4 s of Attack takes either 25 or 30 of life.
            Assert.Contains(life - Life(p), new[] { 25, 30 });
        }

        [Fact]
        public void WerwolfBossTurnsAngrySummonsWerwolvesAndDiesDroppingItsFang()
        {
            BossData boss = OpenBossRoom(20);
            Player p = ThePlayer;
            // A large HP keeps the player alive through the angry phase and the summons.
            p.HP = p.MaxHP = 10000;
            boss.HP = 100;
            Run("frames 2");
            Assert.Equal(BossStateID.SkillThr, State(boss));
            Assert.True(boss.IsInvincible && boss.isAngry);
            Run("seconds 0.5");
            Assert.False(boss.IsInvincible);
            Assert.Equal(0.5f, boss.AttackDistance);
            Assert.Equal(999, boss.SkillTwoDistance);
            Assert.Equal(1.3f, boss.runSpeed);

            var states = StatesUntil(boss, () => GameObject.Find("Werwolf(Clone)") != null, 5);
            Assert.Contains(BossStateID.AngryPursuit, states);
            Assert.Equal("Enemy", GameObject.Find("Werwolf(Clone)").tag);
            // After the summon HP reads 70 of a MaxHP of 270, 30 below the 100 set above.
            Assert.Equal((70, 270), (boss.HP, boss.MaxHP));

            TextWriter console = Console.Out;
            var log = new StringWriter();
            // The stub's Debug.Log writes to Console.Out, so the fang drop is checked in the
            // captured text; the finally restores the writer even if Until throws.
            Console.SetOut(log);
            try
            {
                Until(() => SceneManager.GetActiveScene().name == "Anim2d", 25);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("Anim2d", SceneManager.GetActiveScene().name);
            Assert.True(boss.HP <= 0);
            Assert.Contains("Img/Equipment/狼人之牙", log.ToString());
        }

        [Fact]
        public void BossStatesComeFromBossAI01AndAKilledTargetMakesItHappy()
        {
            BossData boss = OpenBossRoom(20);
            var fsm = boss.GetComponent<BossFSMBase>();
            // State names and their order are compared with the private states list of the boss's
            // state machine.
            Assert.Equal(new[] { "Idle", "Pursuit", "AngryPursuit", "Attack", "SkillOne", "SkillTwo", "SkillThr", "SkillFour", "Happy", "Dead" },
                Field<List<BossFSMState>>(fsm, "states").Select(s => s.stateID.ToString()));
            Run("seconds 0.3");
            Assert.Equal(BossStateID.Pursuit, State(boss));
            // A bleed tick lowers HP without Player.Dead.
            ThePlayer.HP = 0;
            Run("frames 2");
            Assert.Equal(BossStateID.Happy, State(boss));
            Assert.True(boss.thisAnim.GetBool("happy"));
            ThePlayer.HP = 100;
            Run("frames 2");
            Assert.Equal(BossStateID.Pursuit, State(boss));
            Assert.False(boss.thisAnim.GetBool("happy"));

            // With no target the chase triggers do not fire.
            fsm.targetTF = null;
            Assert.False(new SawTargetBossTrigger().HandleTrigger(fsm));
            // With the boss angry too, the werwolf pursuit trigger still stays off without a
            // target.
            boss.isAngry = true;
            Assert.False(new WorwolfPursuitBossTrigger().HandleTrigger(fsm));
        }

        [Fact]
        public void FireBallFliesPastATargetDestroyedOnItsWayToThePlayer()
        {
            NewGame();
            GameObject enemy = Object.Instantiate(ResourceManager.Load<GameObject>("Enemy-1-1"));
            enemy.transform.position = new Vector3(-1, 0);
            SkillData skill = Play.Scenes.NewSkillData();
            skill.skillAttackTargetTags = new[] { "Player", "Enemy" };
            skill.skillAttackDistance = 2;
            skill.skillDamage = 10;
            Object.Instantiate(ResourceManager.Load<GameObject>("FireBall")).GetComponent<BossBulletSkillDeployer>().Init(Vector2.zero, new Vector2(-2, 0), skill);
            Run("frames 1");
            // The enemy is destroyed after the ball's first frame; the test passes only if the
            // ball then reaches the player and sets its Aggressor within 3 s.
            Object.Destroy(enemy);
            Until(() => ThePlayer.Aggressor != null, 3);
            Assert.Equal("FireBall(Clone)", ThePlayer.Aggressor.name);
        }
    }
}
