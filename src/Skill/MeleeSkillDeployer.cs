/*
 * Melee deployer that ignores DeploySkill until BeDamaging has been called once; after that, every
 * deploy gathers the targets in its trigger and runs the impacts.
 */
using Skill;
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    public class MeleeSkillDeployer : SkillDeployer
    {
        private bool isDamage = false;
        public void BeDamaging()
        {
            isDamage = true;
            //攻击式判定
            DeploySkill();
        }
        public override void DeploySkill()
        {
            if (isDamage)
            {
                CalculateTargets();
                ImpactTargets();
            }
        }
    }
}
