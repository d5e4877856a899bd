using AI.FSM;
using Pathfinding;
using Skill;
using UnityEngine;

namespace Play
{
    static partial class Prefabs
    {
        /// <summary>
        /// Floors of Enemy-{floor}-{k}: LevelManager takes floor LV / 10 + 1, and the map has two boss rooms, so levels
        /// run up to 29 (floors 1 to 3); DataMemory gives 5 kinds a floor.
        /// </summary>
        const int EnemyFloors = 3, EnemyKinds = 5;

        /// <summary>The skill bools of the scrolls (Items.json skillAnimationName) that an enemy may cast.</summary>
        static readonly string[] SkillAnimations = { "瞬发技能", "快发技能", "慢发技能" };

        static partial void RegisterEnemies()
        {
            for (int floor = 1; floor <= EnemyFloors; floor++)
                for (int k = 1; k <= EnemyKinds; k++)
                    Resources.registry[$"Prefabs/Character/Enemy/Enemy-{floor}-{k}"] = EnemyPrefab($"Enemy-{floor}-{k}", k <= 3 ? "Enemy-1" : "Enemy-2");
            foreach (var (name, reach) in new[] { ("挥", 0.35f), ("上挥", 0.35f), ("刺", 0.4f), ("拳", 0.25f), ("轮", 0.6f) })
                Resources.registry["Prefabs/Attack/" + name] = HitPrefab(name, reach);
            Resources.registry["Prefabs/Summon/召唤_小蝙蝠"] = BatPrefab();
        }

        /// <summary>
        /// An enemy: the body (foot collider, Rigidbody2D, Seeker), its status, the state machine (_AI_01, default Idle),
        /// three skill slots (a scroll goes in slot 1, the race skill in slot 2), buffs, and the clips that end an
        /// attack or a cast.
        /// </summary>
        static GameObject EnemyPrefab(string name, string roleName)
        {
            var go = new GameObject(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(Seeker),
                typeof(Enemy), typeof(CharacterSkillSystem), typeof(BuffManager), typeof(BaseFSM));
            go.tag = "Enemy";
            BoxCollider2D foot = go.GetComponent<BoxCollider2D>();
            foot.size = new Vector2(0.14f, 0.14f);
            foot.offset = new Vector2(0, -0.1f);
            Scenes.Make("FootPoint", go, new Vector2(0, -0.1f));
            Scenes.Make("HitFxPos", go, new Vector2(0, 0.3f));
            GameObject buffs = Scenes.Make("Buffs", go, typeof(SpriteRenderer));
            Scenes.Make("SkillSelector", go, typeof(SpriteRenderer), typeof(Animator), typeof(SelecterShow));

            Enemy enemy = go.GetComponent<Enemy>();
            enemy.RoleName = roleName;
            enemy.HP = enemy.MaxHP = 50;
            enemy.Damage = 12;
            enemy.runSpeed = 1;
            enemy.attackDistance = 0.5f;
            enemy.sightDistance = 1.2f;
            enemy.hatredDistance = 1.6f;
            go.GetComponent<CharacterSkillManager>().skills = new[] { Scenes.NewSkillData(), Scenes.NewSkillData(), Scenes.NewSkillData() };
            Scenes.Set(go.GetComponent<BuffManager>(), "效态显示器", buffs.GetComponent<SpriteRenderer>());
            go.GetComponent<BaseFSM>().defaultStateID = StateID.Idle;

            Animator anim = go.GetComponent<Animator>();
            Clips.Add(anim, "attack", true, 0.5f, (0.3f, "Attack", null), (0.5f, "StopAttack", "attack"));
            foreach (string skill in SkillAnimations)
                Clips.Add(anim, skill, true, 0.6f, (0.3f, "OnAttack", null), (0.6f, "StopAttack", skill));
            return go;
        }

        /// <summary>
        /// A basic attack's hit (BaseAttack.开始攻击): a trigger of that reach that TemJustSkillDeployer damages through,
        /// saved inactive so that InitTemJust runs before its OnEnable; its entry clip destroys it.
        /// </summary>
        static GameObject HitPrefab(string name, float reach)
        {
            var go = new GameObject(name, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Animator), typeof(TemJustSkillDeployer));
            CircleCollider2D area = go.GetComponent<CircleCollider2D>();
            area.isTrigger = true;
            area.radius = reach;
            Clips.Add(go.GetComponent<Animator>(), null, null, 0.25f, (0.25f, "DestroyAttack", null)).name = name;
            go.SetActive(false);
            return go;
        }

        /// <summary>A summoned bat: a body that flies over walls and a trigger that finds enemies within 1.5.</summary>
        static GameObject BatPrefab()
        {
            var go = new GameObject("召唤_小蝙蝠", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(召唤之蝙蝠));
            CircleCollider2D sense = go.GetComponent<CircleCollider2D>();
            sense.isTrigger = true;
            sense.radius = 1.5f;
            // 2 units a second on each axis, the player's run.
            Scenes.Set(go.GetComponent<召唤之蝙蝠>(), "Speed", 2f);
            return go;
        }
    }
}
