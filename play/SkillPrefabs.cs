using System;
using System.Linq;
using Skill;
using UnityEngine;

namespace Play
{
    static partial class Prefabs
    {
        /// <summary>
        /// The skill summoner, the skill objects that the scrolls' skillPrefabName name (a trigger area with its deployer;
        /// the deployers that no code deploys get an entry clip that does), and the buff effects.
        /// </summary>
        static partial void RegisterSkills()
        {
            // SkillSummonManager and EnemySSManager use its SkillSummoner, TemSummonManager its TemMultipleSkillDeployer.
            Skill("TemSkillSummoner", new GameObject("TemSkillSummoner", typeof(SkillSummoner), typeof(TemMultipleSkillDeployer)));

            // Bullet: flies to the target point; a hit plays "boom", which deals the impacts and pools it.
            GameObject fireball = Area("火球", 0.15f, typeof(Rigidbody2D), typeof(Animator), typeof(BulletSkillDeployer));
            Clips.Add(fireball.GetComponent<Animator>(), "boom", true, 0.3f, (0.1f, "DeploySkill", null), (0.3f, "DestroyBullet", null));
            Skill("火球", fireball);
            // Buff: the shield goes to the caster.
            Skill("护盾", Entry(Area("护盾", 0.3f, typeof(Animator), typeof(TemMeleeSkillDeployer)), 0.3f, (0.1f, "BeDamage"), (0.3f, "DestroyAttack")));
            // Scope and Remote: deployed by the summoner where they land, pooled after skillDurationTime.
            Skill("雷暴", Area("雷暴", 0.6f, typeof(RemoteSkillDeployer)));
            Skill("震地", Area("震地", 0.6f, typeof(RemoteSkillDeployer)));
            // Attack: hits what stands around the caster.
            Skill("冰斩", Entry(Area("冰斩", 0.6f, typeof(Animator), typeof(AttackSkillDeployer)), 0.4f, (0.1f, "DeploySkill"), (0.4f, "DestroyAttack")));
            // RBullet: flies toward the mouse, hurting what it passes, and pools itself at its end point.
            Skill("冰锥", Entry(Area("冰锥", 0.15f, typeof(Rigidbody2D), typeof(Animator), typeof(TemBulletSkillDeployer)), 0.1f, (0f, "DeploySkill")));
            // Melee: one blow around the caster.
            Skill("重击", Entry(Area("重击", 0.5f, typeof(Animator), typeof(MeleeSkillDeployer)), 0.4f, (0.1f, "BeDamaging"), (0.4f, "CollectSkill")));
            // Corps: a Bullet that flies skillAttackDistance toward the mouse, hurting what it passes.
            Type bullet = typeof(SkillData).Assembly.GetType("Skill.Bullet");
            Skill("骨矛", Entry(Area("骨矛", 0.15f, typeof(Rigidbody2D), typeof(Animator), typeof(RemoteSkillDeployer), bullet), 0.1f, (0f, "DeploySkill")));
            // Ntimes: three blows around the caster.
            Skill("连斩", Entry(Area("连斩", 0.5f, typeof(Animator), typeof(TemMeleeSkillDeployer)), 0.7f,
                (0.1f, "BeDamage"), (0.3f, "BeDamage"), (0.5f, "BeDamage"), (0.7f, "DestroyAttack")));

            // The effects that AddAttackBuff, LightningBuff, RetardBuff and VertigoBuff put under the target's "Buffs".
            foreach (string effect in new[] { "AddAttack", "Lightning", "Retard", "Vertigo" })
                Resources.registry["Prefabs/Buff/" + effect] = new GameObject(effect, typeof(SpriteRenderer));

            foreach (GameObject enemy in Resources.registry.Values.OfType<GameObject>().Where(g => g.CompareTag("Enemy")))
            {
                // The warning marker: shown by EnemyUseSkill, it hides itself when its warning has played.
                Clips.Add(enemy.transform.Find("SkillSelector").GetComponent<Animator>(), null, null, 0.3f, (0.3f, "OverWarn", null));
                // The race skill that Enemy.InitEnemy puts in the third slot: a blow around the enemy that slows the player.
                EnemyRaceSkill race = enemy.AddComponent<EnemyRaceSkill>();
                race.DamageMode = "Damage+RetardT+";
                race.TheRaceSkill = Scenes.NewSkillData();
                race.TheRaceSkill.skillAnimationName = "瞬发技能";
                race.TheRaceSkill.skillPrefabName = "重击";
                race.TheRaceSkill.attackType = SkillAttackType.Melee;
                race.TheRaceSkill.skillDamage = 15;
                race.TheRaceSkill.skillDamageInterval = race.TheRaceSkill.skillDurationTime = 0.5f;
                race.TheRaceSkill.skillAttackTargetTags = new[] { "Player" };
                race.TheRaceSkill.SummonType = 2;
                race.TheRaceSkill.Attribute = "Physics";
            }
        }

        static void Skill(string name, GameObject prefab) => Resources.registry["Prefabs/Skill/" + name] = prefab;

        /// <summary>A skill object: its look and a trigger area of that radius, with these components.</summary>
        static GameObject Area(string name, float radius, params Type[] types)
        {
            var go = new GameObject(name, new[] { typeof(SpriteRenderer), typeof(CircleCollider2D) }.Concat(types).ToArray());
            CircleCollider2D area = go.GetComponent<CircleCollider2D>();
            area.isTrigger = true;
            area.radius = radius;
            return go;
        }

        /// <summary>The clip that the object's Animator plays each time the object is taken from the pool.</summary>
        static GameObject Entry(GameObject go, float length, params (float time, string method)[] events)
        {
            Clips.Add(go.GetComponent<Animator>(), null, null, length, events.Select(e => (e.time, e.method, (object)null)).ToArray());
            return go;
        }
    }
}
