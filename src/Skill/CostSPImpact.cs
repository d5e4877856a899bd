/*
 * Supplies an IImpactEffect whose Execute leaves the deployer and its targets unchanged.
 */
using UnityEngine;

namespace Skill {
    /// <summary>
    /// 使用技能效果 是否消耗能量实现接口
    /// </summary>
    public class CostSPImpact : IImpactEffect
    {
        public void Execute(SkillDeployer deployer)
        {

 
        }
    }
}
