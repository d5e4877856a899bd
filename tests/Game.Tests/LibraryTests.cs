/*
 * Exercises framework pieces the game scene doesn't use: steering behaviours, an entity motor, a
 * radar and a sound sensor, 2D IK solvers, cameras, summon managers, the entity manager, A* path
 * baking and two UI showers. Most tests build bare objects through the helpers At, Add and Steer,
 * each of which makes a GameObject with the given components at a point. They then advance the
 * simulation with the inherited Run script. Finally they assert on positions, forces, animator
 * parameters or private fields read through Field.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Perception;
using AI.Steering;
using Anima2D;
using Pathfinding;
using Play;
using Skill;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Framework pieces that the game scene does not use, on objects of their own.</summary>
    public class LibraryTests : SceneTest
    {
        /// <summary>
        /// Adds nothing to LocomotionController. Steer attaches it beside each steering component,
        /// and the tests read it back through that component's vehicle member.
        /// </summary>
        class TestVehicle : LocomotionController { }

        /// <summary>An IK component that runs one solver, as a game's own Ik2D would.</summary>
        class Ik<S> : Ik2D where S : IkSolver2D, new()
        {
            /// <summary>
            /// A fresh solver for each component. Tests set its rootBone through this public field
            /// before the first frame runs.
            /// </summary>
            public S s = new S();
            /// <summary>
            /// The override hands Ik2D the same instance the tests configure, so the base class
            /// solves with s.
            /// </summary>
            protected override IkSolver2D solver => s;
        }

        /// <summary>
        /// The components are attached at creation. The two-argument Vector3 leaves z at 0, so
        /// every object made here lies in the z = 0 plane.
        /// </summary>
        static GameObject At(string name, float x, float y, params System.Type[] types)
        {
            var go = new GameObject(name, types);
            go.transform.position = new Vector3(x, y);
            return go;
        }

        /// <summary>
        /// Returns the component, not its GameObject, so callers can set its fields directly.
        /// </summary>
        static T Add<T>(string name, float x = 0, float y = 0) where T : Component => At(name, x, y, typeof(T)).GetComponent<T>();

        static T Steer<T>(float targetX) where T : Steering
        {
            // The vehicle starts at the origin and the bare target sits on the x axis at targetX,
            // so distances in these tests are plain x differences.
            T s = At("vehicle", 0, 0, typeof(TestVehicle), typeof(T)).GetComponent<T>();
            s.target = At("target", targetX, 0).transform;
            return s;
        }

        [Fact]
        public void SeekReachesArrivalSlowsFleeRunsAway()
        {
            var seek = Steer<SteeringForSeek>(10);
            var arrive = Steer<SteeringForArrival>(10);
            // Flee's target is at x = 1, just right of the vehicle, so fleeing drives it toward
            // negative x, past -5 within a second.
            var flee = Steer<SteeringForFlee>(1);
            // Chained assignment gives both seek and arrive weight 10. Seek's current force is
            // then checked to have magnitude 10 after one second.
            seek.weight = arrive.weight = 10;
            Run("seconds 1");
            Assert.Equal(10, seek.vehicle.currentForce.magnitude, 2);
            Assert.True(seek.transform.forward.x > 0.99f);
            // After one second arrival has slowed inside its braking range: it sits between 7 and
            // 9, short of the target at 10, with a force under 2.
            Assert.InRange(arrive.transform.position.x, 7, 9);
            Assert.True(arrive.vehicle.currentForce.magnitude < 2);
            Assert.True(flee.transform.position.x < -5);
            Run("seconds 3");
            // Three more seconds let seek settle within 0.3 of its target at x = 10.
            Assert.InRange(seek.transform.position.x, 9.7f, 10.3f);
        }

        [Fact]
        public void ArrivalAsksNoMoreThanItsSpeedWhereBrakingStarts()
        {
            // The target is 6.9 away, the distance the test treats as where braking starts. After
            // one frame the expected force must match the behaviour's own speed to two decimals,
            // not exceed it.
            var arrive = Steer<SteeringForArrival>(6.9f);
            Run("frames 1");
            Assert.Equal(arrive.speed, arrive.expectForce.magnitude, 2);
        }

        [Fact]
        public void EntityMotorMovesInThePlaneOfItsInput()
        {
            var go = new GameObject("mover", typeof(Animator), typeof(CharacterController));
            // EnemyAnimation and EntityMotor are looked up by name in the assembly that holds
            // Enemy, so the test attaches them and calls Move through reflection.
            go.AddComponent(typeof(Enemy).Assembly.GetType("EnemyAnimation"));
            Component motor = go.AddComponent(typeof(Enemy).Assembly.GetType("EntityMotor"));
            // One frame first, so the added components have run their Unity start-up before Move
            // is invoked.
            Run("frames 1");
            // Input (0, 1): the object must rise along y, keep x at 0 to three places and set the
            // run flag.
            motor.GetType().GetMethod("Move").Invoke(motor, new object[] { 0f, 1f });
            Assert.True(go.transform.position.y > 0);
            Assert.Equal(0, go.transform.position.x, 3);
            Assert.True(go.GetComponent<Animator>().GetBool("run"));
        }

        [Fact]
        public void RadarFindsTaggedNeighboursInRange()
        {
            // Chained assignment tags three objects "neighbor": near is 5 from the origin (3-4-5),
            // edge 9.9 and far 12. The untagged object sits at 1. Only near and edge are expected,
            // in creation order, so the range lies between 9.9 and 12 and the tag is required.
            At("near", 3, 4).tag = At("edge", 0, 9.9f).tag = At("far", 12, 0).tag = "neighbor";
            At("untagged", 1, 0);
            Run("frames 1");
            // Radar is made with new rather than added as a component, and scans around the
            // origin.
            Assert.Equal(new[] { "near", "edge" }, new Radar().SanNeighbors(Vector3.zero).Select(g => g.name));
        }

        [Fact]
        public void SoundSensorHearsTriggersWithinTheirRangePlusItsOwn()
        {
            Add<SoundSensor>("ear").hearDistance = 2;
            // The ear's own distance is 2. Near is 6.5 away along x and far is 7.5 away along y.
            // The expected result means a trigger's range plus 2 reaches 6.5 but not 7.5.
            SoundTrigger near = Add<SoundTrigger>("near", 6.5f), far = Add<SoundTrigger>("far", 0, -7.5f);
            // With awakePlay both triggers start playing by themselves, confirmed by both being
            // enabled after three frames.
            near.awakePlay = far.awakePlay = true;
            Run("frames 3");
            Assert.True(near.enabled && far.enabled);
            Assert.Equal(new AbstractTrigger[] { near }, Object.FindObjectOfType<SoundSensor>().perceivedTriggers);
            Run("seconds 3");
            // Three seconds later nothing is perceived, so the near trigger's sound has stopped
            // counting.
            Assert.Empty(Object.FindObjectOfType<SoundSensor>().perceivedTriggers);
        }

        /// <summary>Two bones of length 1 along x from the origin, the second a child of the first.</summary>
        static (Bone2D upper, Bone2D lower) Arm()
        {
            Bone2D upper = Add<Bone2D>("upper"), lower = Add<Bone2D>("lower");
            lower.transform.SetParent(upper.transform, false);
            // SetParent with false keeps lower's local values, so this localPosition places it
            // exactly one unit along upper.
            lower.transform.localPosition = new Vector3(1, 0);
            return (upper, lower);
        }

        [Fact]
        public void CcdSolverTurnsTheChainTipOntoTheTarget()
        {
            var (upper, lower) = Arm();
            var ik = Add<Ik<IkSolver2DCCD>>("ik");
            ik.s.rootBone = upper;
            // The target (0.5, 1.2) is 1.3 from the root, within the two bones' total length of 2,
            // so the tip can reach it.
            ik.target = At("target", 0.5f, 1.2f).transform;
            // Ten frames give the iterative CCD solver time to bring the tip within 0.01.
            Run("frames 10");
            Assert.True(Vector3.Distance(lower.endPosition, ik.target.position) < 0.01f);
        }

        [Fact]
        public void LimbSolverInAGroupReachesTheTargetAndTheControlFollowsItsBone()
        {
            var (upper, lower) = Arm();
            var ik = Add<Ik<IkSolver2DLimb>>("ik");
            ik.s.rootBone = upper;
            // (-0.4, 1.5) is about 1.55 from the root, also within reach. The analytic limb solver
            // is held to a tighter 0.001.
            ik.target = At("target", -0.4f, 1.5f).transform;
            // The group's private m_IkComponents list is filled by reflection. The test then
            // expects ik to end disabled while its target is still reached.
            Scenes.Set(Add<IkGroup>("group"), "m_IkComponents", new List<Ik2D> { ik });
            Control control = Add<Control>("control");
            // After two frames the control must copy lower's world position and rotation exactly.
            control.bone = lower;
            Run("frames 2");
            Assert.False(ik.enabled);
            Assert.True(Vector3.Distance(lower.endPosition, ik.target.position) < 0.001f);
            Assert.Equal(lower.transform.position, control.transform.position);
            Assert.Equal(lower.transform.rotation, control.transform.rotation);
        }

        [Fact]
        public void CameraControllerAndFollowTrackTheirTarget()
        {
            GameObject character = At("Character", 3, 2);
            // CameraController gets no target here. It is still expected at (4, 2, -15) after four
            // seconds: an offset of (1, 0, -15) from Character at (3, 2).
            CameraController controller = Add<CameraController>("cam1");
            Follow follow = Add<Follow>("cam2");
            follow.target = character.transform;
            follow.offset = new Vector3(0, 0, -10);
            Run("seconds 4");
            Assert.True(Vector3.Distance(new Vector3(4, 2, -15), controller.transform.position) < 0.01f);
            // Follow lands exactly on its target plus offset: (3, 2, 0) + (0, 0, -10).
            Assert.Equal(new Vector3(3, 2, -10), follow.transform.position);
        }

        [Fact]
        public void EnemySummonManagerSummonsItsSkillAtItsPoint()
        {
            // Unlike most tests in this class, this one starts the game scene before building its
            // own caster.
            NewGame();
            EnemySSManager manager = At("caster", 0, 0, typeof(Animator), typeof(EnemySSManager)).GetComponent<EnemySSManager>();
            // One frame so the manager on the new caster runs its start-up before
            // InitSummonManager.
            Run("frames 1");
            SkillData skill = Scenes.NewSkillData();
            skill.skillPrefabName = "冰斩";
            skill.skillPrefab = ResourceManager.Load<GameObject>("冰斩");
            skill.skillLevel = 3;
            skill.SummonType = 2;
            skill.skillDurationTime = skill.skillDamageInterval = 1;
            // InitSummonManager must already pass level 3 into the animator's Lv integer. Of the
            // two points passed, the clone is later expected at the first, (1, 1).
            manager.InitSummonManager(skill, new Vector3(1, 1), new Vector3(2, 1));
            Assert.Equal(3, manager.GetComponent<Animator>().GetInteger("Lv"));
            manager.BeganSummon();
            Run("frames 2");
            // Unity appends (Clone) to instantiated objects, which is how the summoned skill is
            // found by name.
            Assert.Equal(new Vector3(1, 1), GameObject.Find("冰斩(Clone)").transform.position);
        }

        [Fact]
        public void EntityManagerCreatesPlayerAndEnemyFromResourcePaths()
        {
            // Inside Engine.Assets the registry takes plain GameObjects as resources under the
            // given paths. CreatePlayer and CreateEnemy then load from these paths.
            using (Engine.Assets())
            {
                Resources.registry["Tests/Player"] = new GameObject("Player", typeof(Animator), typeof(Player));
                Resources.registry["Tests/Enemy"] = new GameObject("Enemy", typeof(Animator));
            }
            // A camera tagged MainCamera with a CameraFollow must exist before CreatePlayer. The
            // new player is expected in its private target field.
            var cam = At("Main Camera", 0, 0, typeof(Camera), typeof(CameraFollow));
            cam.tag = "MainCamera";
            Player player = EntityManager.Instance.CreatePlayer("Tests/Player", new Vector2(2, 3));
            Assert.Equal(new Vector3(2, 3), player.transform.position);
            Assert.Equal(EntityState.Idle, player.mState);
            Assert.Equal(player.transform, Field<Transform>(cam.GetComponent<CameraFollow>(), "target"));
            Enemy enemy = EntityManager.Instance.CreateEnemy("Tests/Enemy", new Vector2(-1, 0));
            Assert.Equal(new Vector3(-1, 0), enemy.transform.position);
            Assert.Equal(EntityState.Idle, enemy.mState);
            // The created enemy is listed in enemyList until RemoveEnemy takes it out.
            Assert.Contains(enemy, EntityManager.Instance.enemyList);
            EntityManager.Instance.RemoveEnemy(enemy);
            Assert.DoesNotContain(enemy, EntityManager.Instance.enemyList);
        }

        [Fact]
        public void BakeRescansTheWallsForNewPaths()
        {
            Tilemap map = At("walls", 0, 0, typeof(Tilemap), typeof(TilemapCollider2D)).GetComponent<Tilemap>();
            var tile = new PlainTile("wall");
            // Each i adds four tiles, one on each side, building a closed 7 by 7 ring from -3 to 3
            // that encloses cells -2 to 2.
            for (int i = -3; i <= 3; i++)
                foreach (var c in new[] { new Vector3Int(i, -3, 0), new Vector3Int(i, 3, 0), new Vector3Int(-3, i, 0), new Vector3Int(3, i, 0) })
                    map.SetTile(c, tile);
            // The graph is scanned before the inner wall exists.
            Add<AstarPath>("astar").Scan();
            // The inner wall at x = 0 covers y = -2 to 1, so the only way across is the top row, y
            // = 2.
            for (int y = -2; y <= 1; y++) map.SetTile(new Vector3Int(0, y, 0), tile);
            Seeker seeker = Add<Seeker>("seeker");
            var (from, to) = (new Vector3(-1.5f, 0.5f), new Vector3(1.5f, 0.5f));
            // The stale graph still gives a straight path, every point below y = 1.
            Assert.True(seeker.StartPath(from, to, null).vectorPath.All(p => p.y < 1));
            // The baker rescans the walls. After a frame the new path must detour through the top
            // row, with some point above y = 2.
            Add<一键烘焙>("baker").烘焙一下();
            Run("frames 1");
            Path path = seeker.StartPath(from, to, null);
            Assert.False(path.error);
            Assert.Contains(path.vectorPath, p => p.y > 2);
        }

        [Fact]
        public void EnemyAStarRepathsTowardThePlayer()
        {
            Tilemap map = At("walls", 0, 0, typeof(Tilemap), typeof(TilemapCollider2D)).GetComponent<Tilemap>();
            for (int i = -3; i <= 3; i++)
                foreach (var c in new[] { new Vector3Int(i, -3, 0), new Vector3Int(i, 3, 0), new Vector3Int(-3, i, 0), new Vector3Int(3, i, 0) })
                    map.SetTile(c, new PlainTile("wall"));
            for (int y = -2; y <= 1; y++) map.SetTile(new Vector3Int(0, y, 0), new PlainTile("wall"));
            // The same room, but scanned after the inner wall is placed, so the first path already
            // knows about it.
            Add<AstarPath>("astar").Scan();
            GameObject player = At("player", 1.5f, 0.5f);
            player.tag = "Player";
            // The enemy starts left of the inner wall and the player, tagged Player, starts right
            // of it.
            EnemyAStar enemy = At("enemy", -1.5f, 0.5f, typeof(Seeker), typeof(EnemyAStar)).GetComponent<EnemyAStar>();
            Run("frames 2");
            // Within two frames the enemy's private path must end on the player and pass through
            // the top gap.
            Assert.Equal(player.transform.position, Field<Path>(enemy, "path").vectorPath.Last());
            Assert.Contains(Field<Path>(enemy, "path").vectorPath, p => p.y > 2);
            // The player moves to the enemy's side. The test allows 0.6 seconds for a new path
            // that ends at the new spot.
            player.transform.position = new Vector3(-1.5f, -1.5f);
            Run("seconds 0.6");
            Assert.Equal(player.transform.position, Field<Path>(enemy, "path").vectorPath.Last());
        }

        [Fact]
        public void BuffShowerTakesTurnsWhenSpritesOutnumberItsSlots()
        {
            BuffShower shower = Add<BuffShower>("buffs");
            Image[] slots = Enumerable.Range(0, 3).Select(i => Add<Image>("slot" + i)).ToArray();
            foreach (Image s in slots) s.transform.SetParent(shower.transform);
            // One frame before any sprite is loaded, so the shower has started up with its three
            // Image slots as children.
            Run("frames 1");
            Sprite[] sprites = Enumerable.Range(0, 8).Select(i => new Sprite { name = "buff" + i }).ToArray();
            shower.装填图像(sprites[0]);
            shower.装填图像(sprites[1]);
            Run("frames 1");
            // Two sprites fill the first two slots, which are fully opaque. The third slot stays
            // hidden at alpha 0.
            Assert.Equal(new[] { 1f, 1f, 0f }, slots.Select(s => s.color.a));
            // Eight sprites now compete for three slots. Over 50 frames each must appear at least
            // once in an opaque slot, so the shower cycles through them.
            foreach (Sprite sp in sprites.Skip(2)) shower.装填图像(sp);
            var shown = new HashSet<Sprite>();
            for (int i = 0; i < 50; i++)
            {
                Run("frames 1");
                shown.UnionWith(slots.Where(s => s.color.a == 1).Select(s => s.sprite));
            }
            Assert.Equal(sprites.ToHashSet(), shown);
            // Removing the six later sprites returns to the two-sprite layout within two frames.
            foreach (Sprite sp in sprites.Skip(2)) shower.弹出图像(sp);
            Run("frames 2");
            Assert.Equal(new[] { 1f, 1f, 0f }, slots.Select(s => s.color.a));
        }

        [Fact]
        public void SelecterShowerStartsOnItsTargetThenFollowsThePointer()
        {
            At("Main Camera", 0, 0, typeof(Camera)).tag = "MainCamera";
            var caster = new GameObject("caster");
            // The caster is made inactive before AddComponent, so its CharacterSkillSystem does
            // not run its own start-up or updates during the test.
            caster.SetActive(false);
            SelecterShower marker = Add<SelecterShower>("marker");
            marker.Init(caster.AddComponent<CharacterSkillSystem>(), 1, At("target", 4, -1).transform);
            // Init places the marker on the target's position at once, before any frame runs.
            Assert.Equal(new Vector3(4, -1), marker.transform.position);
            Run("mouse 3 2\nframes 1");
            Assert.Equal(new Vector3(3, 2), marker.transform.position);
            // After following the pointer to (3, 2), a right-button press hides the marker.
            Run("press Mouse1\nframes 1");
            Assert.False(marker.gameObject.activeSelf);
        }
    }
}
