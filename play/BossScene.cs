using System;
using Pathfinding;
using Skill;
using UnityEngine;
using UnityEngine.Tilemaps;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The boss room's wall cells around the origin, where the player stands: it holds FireBoss's fixed fire rain
        /// box (x -4.2..3.83, y -3.88..1.64).
        /// </summary>
        const int BossRoomLeft = -14, BossRoomRight = 13, BossRoomBottom = -13, BossRoomTop = 6;

        /// <summary>Where each boss stands when its room opens: below the player, beyond its charge or dash, so it pursues first.</summary>
        static readonly Vector2 BossStart = new Vector2(0, -3);

        /// <summary>The boss rooms under Rooms/BossRoom (child Lv / 10 - 1): 火焰Boss房 with FireBoss, 狼人Boss房 with WerwolfBoss.</summary>
        static partial void BuildBosses(World w)
        {
            Transform bossRoom = w.rooms.transform.Find("BossRoom");
            BuildFireBoss(BossRoomWalls(bossRoom.GetChild(0).gameObject));
            BuildWerwolfBoss(BossRoomWalls(bossRoom.GetChild(1).gameObject));
        }

        /// <summary>The room's own closed walls, which the A* scan after DrawMap lays its grid over.</summary>
        static GameObject BossRoomWalls(GameObject room)
        {
            GameObject walls = Make("Walls", room, typeof(Tilemap), typeof(TilemapCollider2D));
            walls.layer = Wall;
            walls.transform.localScale = new Vector3(Cell, Cell, 1);
            Tilemap map = walls.GetComponent<Tilemap>();
            var wall = new PlainTile("Boss房墙");
            for (int x = BossRoomLeft; x <= BossRoomRight; x++)
                for (int y = BossRoomBottom; y <= BossRoomTop; y++)
                    if (x == BossRoomLeft || x == BossRoomRight || y == BossRoomBottom || y == BossRoomTop)
                        map.SetTile(new Vector3Int(x, y, 0), wall);
            return room;
        }

        /// <summary>
        /// FireBoss: melee (range 1, set by FireBoss), skill 1 the fire bullet, skill 2 the charge (FireBossSkillTwo on the
        /// boss, off until Up), skill 3 the fire master that rains skill 4's falling fire (range 0: no skill-four state).
        /// It rains at 30 of its 50 HP. The charge's explosion ("boom") stuns the boss; its end, after any skilltwo clip still
        /// playing, closes the charge.
        /// </summary>
        static void BuildFireBoss(GameObject room)
        {
            GameObject go = BossBody(room, "FireBoss", typeof(FireBoss), 50, 1,
                BossSkill(1, "FireBall", 2, 10), BossSkill(2, "", 3, 5), BossSkill(3, "FireMaster", 10, 0), BossSkill(4, "FireRain", 0, 8));
            go.GetComponent<FireBoss>().AngryHp = 30;
            // FireBossSkillTwo is internal to the game: added by its type.
            ((Behaviour)go.AddComponent(typeof(FireBoss).Assembly.GetType("FireBossSkillTwo"))).enabled = false;
            Animator anim = go.GetComponent<Animator>();
            Clips.Add(anim, "boom", true, 0.1f, (0.1f, "BeginDamage", null));
            Clips.Add(anim, "boom", false, 1, (1f, "Close", null));
        }

        /// <summary>WerwolfBoss: melee, skill 1 the dash (range 3), skill 2 the bleed strike or, angry, the summon; skill 3 the rage.</summary>
        static void BuildWerwolfBoss(GameObject room)
        {
            BossBody(room, "WerwolfBoss", typeof(WerwolfBoss), 300, 1,
                BossSkill(1, "", 3, 0), BossSkill(2, "", 1, 15), BossSkill(3, "", 1, 0));
        }

        /// <summary>A boss skill as the inspector holds it, aimed at the player.</summary>
        static SkillData BossSkill(int id, string prefab, float distance, float damage)
        {
            SkillData s = NewSkillData();
            s.skillID = id;
            s.skillPrefabName = prefab;
            s.skillAttackDistance = distance;
            s.skillDamage = damage;
            s.skillAttackTargetTags = new[] { "Player" };
            return s;
        }

        /// <summary>
        /// A boss (tag Boss): foot collider, Rigidbody2D, Seeker, its BossData, buffs, the state machine (Boss_AI_01, default
        /// Idle), and the clips of its states: attack, the four skills (each ends in StopAttack) and death (BeDead).
        /// </summary>
        static GameObject BossBody(GameObject room, string name, Type bossType, int hp, float runSpeed, params SkillData[] skills)
        {
            GameObject go = Make(name, room, BossStart, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
                typeof(Seeker), bossType, typeof(BuffManager), typeof(BossFSMBase));
            go.tag = "Boss";
            BoxCollider2D foot = go.GetComponent<BoxCollider2D>();
            foot.size = new Vector2(0.3f, 0.16f);
            foot.offset = new Vector2(0, -0.1f);
            Make("FootPoint", go, new Vector2(0, -0.1f));
            Make("HitFxPos", go, new Vector2(0, 0.4f));
            GameObject buffs = Make("Buffs", go, typeof(SpriteRenderer));
            Set(go.GetComponent<BuffManager>(), "效态显示器", buffs.GetComponent<SpriteRenderer>());

            BossData boss = (BossData)go.GetComponent(bossType);
            boss.RoleName = name;
            boss.HP = boss.MaxHP = hp;
            boss.runSpeed = runSpeed;
            boss.skills = skills;
            go.GetComponent<BossFSMBase>().defaultStateID = BossStateID.Idle;

            Animator anim = go.GetComponent<Animator>();
            Clips.Add(anim, "attack", true, 0.5f, (0.1f, "Attacking", null), (0.3f, "Attack", null), (0.5f, "StopAttack", "attack"));
            foreach (var (skill, method) in new[] { ("skillone", "SkillOne"), ("skilltwo", "SkillTwo"), ("skillthr", "SkillThr"), ("skillfour", "SkillFour") })
                Clips.Add(anim, skill, true, 1, (0.5f, method, null), (1f, "StopAttack", skill));
            Clips.Add(anim, "dead", true, 1, (1f, "BeDead", null));
            return go;
        }
    }
}
