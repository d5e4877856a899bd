using UnityEngine;
namespace Skill
{
    /// <summary>
    /// Effect a skill applies to its caster when cast, given the deployer and skill data.
    /// </summary>
    public interface ISelfImpact
    {
        /// <summary>
        /// 施放技能时对自体产生的影响
        /// </summary>
        /// <param name="deployer"></param>
        /// <param name="goSelf"></param>
        void SelfImpact(SkillDeployer deployer,SkillData skillData, GameObject goSelf);
    }
}
