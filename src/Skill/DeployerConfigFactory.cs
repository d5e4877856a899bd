using System;
using System.Collections.Generic;

namespace Skill.SkillConfigCreater
{
    /// <summary>
    /// 部署器配置工厂: makes a deployer's selector and effects from its SkillData by class name.
    /// </summary>
    public static class DeployerConfigFactory
    {
        /// <summary>
        /// Skill.{selectorType}AttackSelector, or Skill.{selectorType}Selector (Selfor).
        /// </summary>
        public static IAttackSelector CreateAttackSelector(SkillData skillData)
        {
            string name = "Skill." + skillData.selectorType;
            return CreateObject<IAttackSelector>(name + "AttackSelector") ?? CreateObject<IAttackSelector>(name + "Selector");
        }

        /// <summary>
        /// One Skill.{mode}Impact for each damage mode, in order; a mode with no such class adds
        /// nothing.
        /// </summary>
        public static IImpactEffect[] CreateImpactEffects(SkillData skillData)
        {
            List<IImpactEffect> impacts = new List<IImpactEffect>();
            foreach (DamageMode mode in skillData.damageMode)
            {
                IImpactEffect impact = CreateObject<IImpactEffect>("Skill." + mode + "Impact");
                if (impact != null)
                {
                    impacts.Add(impact);
                }
            }
            return impacts.ToArray();
        }

        private static T CreateObject<T>(string className) where T : class
        {
            Type type = Type.GetType(className);
            return type == null ? null : Activator.CreateInstance(type) as T;
        }
    }
}
