/*
 * Deals the skill's damage to every current target, repeating over time. Execute starts a
 * coroutine on the deployer that hits all targets, waits skillDamageInterval, refreshes the
 * targets from the trigger, and repeats until skillDurationTime has passed, so there is always at
 * least one hit. When the owner is tagged Player, the damage first passes through the event
 * manager's suit event, which can change it. A kill reported by OnDamage is credited to the owner.
 */
using System.Collections;
using UnityEngine;

namespace Skill {
    public class DamageImpact : IImpactEffect
    {
        public void Execute(SkillDeployer deployer)
        {
            deployer.StartCoroutine(RepeatDamage(deployer));
        }

        private IEnumerator RepeatDamage(SkillDeployer deployer)
        {
            float atkTime = 0;
            do
            {
                OnceDamage(deployer.SkillData);
                yield return new WaitForSeconds(deployer.SkillData.skillDamageInterval);
                atkTime += deployer.SkillData.skillDamageInterval;
                deployer.CalculateTargets();
            } while (atkTime < deployer.SkillData.skillDurationTime);
            yield break;
        }

        private void OnceDamage(SkillData skillData)
        {
            foreach (GameObject target in skillData.skillAttackTarget)
            {
                // The damage is truncated to an int: 12.9 becomes 12.
                int damage = (int)skillData.skillDamage;
                //造成伤害
                EntityStatus status = target.GetComponent<EntityStatus>();

                #region 攻击式伤害治疗判定
                // Only damage from a Player-tagged owner goes through suit events; the first item
                // of the result replaces the damage.
                if (skillData.skillOwner.tag.Equals("Player"))
                {
                    //对造成的治疗进行判定
                    (int, bool) result = MonoSingleton<EventManager>.instance.ReleaseSuitEvent(SuitEventType.SkillDamageEvent, skillData.skillOwner.transform, target.transform, damage, skillData.Attribute);
                    damage = result.Item1;
                }
                #endregion
                // The second item of the returned tuple reports whether this hit killed the
                // target.
                var isKill = status.OnDamage(damage, skillData.skillOwner.transform, skillData.Attribute);
                //击杀判定
                if (isKill.Item2 == true)
                {
                    skillData.skillOwner.GetComponent<EntityStatus>().KillTheEnemy(target.transform, status);
                }
            }
        }
    }
}
