/*
 * A self impact aimed at the skill's owner; it returns at once when the skill has no owner and
 * otherwise reads the owner's EntityStatus component.
 */
using UnityEngine;

namespace Skill {
    /// <summary>
    /// 释放技能能量判定
    /// </summary>
    public class CostISelfImpact : ISelfImpact
    {
        public void SelfImpact(SkillDeployer deployer, SkillData skillData, GameObject goSelf)
        {
            if (skillData.skillOwner == null)
            {
                return;
            }

            var entityStatus = skillData.skillOwner.GetComponent<EntityStatus>();

        }
    }
}
