/*
 * Deploys by gathering the targets now in its trigger and running every configured impact on them.
 */
using Skill;
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    public class RemoteSkillDeployer : SkillDeployer
    {

        public override void DeploySkill()
        {
            CalculateTargets();
            ImpactTargets();
        }

    }
}
