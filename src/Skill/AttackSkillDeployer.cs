/*
 * Deploys by collecting the targets now in its trigger and running the configured impacts on them;
 * DestroyAttack hands the object back to the pool instead of destroying it.
 */
using Skill;
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    /// <summary>
    /// 普通攻击部署器
    /// </summary>
    public class AttackSkillDeployer : SkillDeployer
    {
        public override void DeploySkill()
        {
            CalculateTargets();
            ImpactTargets();
        }
        /// <summary>
        /// 毁灭攻击
        /// </summary>
        public void DestroyAttack()
        {
            GameObjectPool.instance.CollectObject(gameObject);
        }
    }
}
