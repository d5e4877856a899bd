using UnityEngine;

namespace Play
{
    static partial class Prefabs
    {
        /// <summary>
        /// The bosses' prefabs: the summoned "Werwolf" (an enemy), and the FireBoss's skill prefabs that BossData.UsingSkill
        /// loads by skillPrefabName: the fire bullet, the fire master that rains, and one falling fire.
        /// </summary>
        static partial void RegisterBosses()
        {
            Resources.registry["Prefabs/Character/Enemy/Werwolf"] = EnemyPrefab("Werwolf", "Werwolf");
            Resources.registry["Prefabs/Boss/FireBall"] = FireBall();
            Resources.registry["Prefabs/Boss/FireMaster"] = new GameObject("FireMaster", typeof(FireMaster));
            Resources.registry["Prefabs/Boss/FireRain"] = FireRain();
        }

        /// <summary>
        /// The FireBoss bullet: a body flying at the player, its trigger (the fire ball) touching the player before the
        /// bullet stops 0.8 from it; its explosion ("boom") ends in DestroyBullet.
        /// </summary>
        static GameObject FireBall()
        {
            var go = new GameObject("FireBall", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator),
                typeof(BossBulletSkillDeployer));
            CircleCollider2D ball = go.GetComponent<CircleCollider2D>();
            ball.isTrigger = true;
            ball.radius = 0.8f;
            Clips.Add(go.GetComponent<Animator>(), "boom", true, 0.3f, (0.3f, "DestroyBullet", null));
            return go;
        }

        /// <summary>One falling fire: "start" plays the fall, which burns what is below it, then goes back to the pool.</summary>
        static GameObject FireRain()
        {
            var go = new GameObject("FireRain", typeof(SpriteRenderer), typeof(Animator), typeof(FireRain));
            Clips.Add(go.GetComponent<Animator>(), "start", true, 0.6f, (0.4f, "BeginDamage", null), (0.6f, "OutFire", null));
            return go;
        }
    }
}
