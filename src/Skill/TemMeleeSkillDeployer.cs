/*
 * Melee deployer whose DeploySkill and BeDamage both gather the targets now in its trigger and run
 * every configured impact on them; DeploySkill also logs a running count of its calls, starting at
 * 1.
 */
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    public class TemMeleeSkillDeployer : SkillDeployer
    {
        private int deployCount = 1;

        public override void DeploySkill()
        {
            Debug.Log(deployCount++);
            //攻击式判定
            CalculateTargets();
            ImpactTargets();
        }

        /// <summary>
        /// 造成伤害
        /// </summary>
        public void BeDamage()
        {
            //攻击式判定
            CalculateTargets();
            ImpactTargets();
           

         
        }
        /// <summary>
        /// 毁灭攻击
        /// </summary>
        public void DestroyAttack()
        {
            // Returns the object to the pool rather than destroying it.
            GameObjectPool.instance.CollectObject(gameObject);
        }
    }
}
