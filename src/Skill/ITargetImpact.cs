using UnityEngine;

namespace Skill
{
    /// <summary>
    /// Effect a skill applies to each selected target when cast, given the deployer and data.
    /// </summary>
    public interface ITargetImpact
    {
        /// <summary>
        /// 施放技能时对目标产生的影响
        /// </summary>
        /// <param name="deployer"></param>
        /// <param name="goTarget"></param>
        void TargetImpact(SkillDeployer deployer, SkillData skillData, GameObject goTarget);
    }
}
