/*
 * Adds the skill's damage value, truncated to an int, to the owner's Shield each time it runs.
 */
using UnityEngine;

namespace Skill {
    /// <summary>
    /// 护盾状态持续赋予
    /// </summary>
    public class ShieldImpact : IImpactEffect
    {

        public void Execute(SkillDeployer deployer)
        {
            GameObject owner = deployer.SkillData.skillOwner;
            owner.GetComponent<EntityStatus>().Shield += (int)deployer.SkillData.skillDamage;
        }
    }
}
