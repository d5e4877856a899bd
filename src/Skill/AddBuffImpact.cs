/*
 * Puts status buffs on characters in two ways. Each one-shot class builds its buff directly and
 * adds it to the skill owner's own BuffManager. Each repeating class derives from AddBuffImpact
 * and starts a coroutine on the deployer that adds a buff to every current attack target at each
 * interval. The repeating path builds buffs by reflection from a name such as "Skill.BurnBuff"
 * made by MakeBuffName, so a class with that full name must exist and accept a BuffContinuousType
 * in its constructor. Between rounds the coroutine refreshes the deployer's targets, so whoever is
 * in the trigger at that moment receives the next buff.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Skill {
    /// <summary>
    /// 添加状态效果
    /// </summary>
    public class AddBuffImpact : IImpactEffect
    {
        /// <summary>
        /// Does nothing here; each repeating subclass overrides it to start RepeatAddBuff with its
        /// own buff name.
        /// </summary>
        public virtual void Execute(SkillDeployer deployer)
        {
        }

        protected void AddBuff(SkillDeployer deployer, string buffName, BuffContinuousType BCT)
        {
            // The type is resolved once per call, but a fresh buff instance is created for each
            // target so targets never share one buff object; Type.GetType returns null when no
            // type has that name.
            Type type = Type.GetType(buffName);
            // skillAttackTarget is the array last filled by CalculateTargets, and each target is
            // expected to carry a BuffManager component.
            foreach (GameObject enemy in deployer.SkillData.skillAttackTarget)
            {
                Transform target = enemy.transform;
                //添加不同持续状态
                target.GetComponent<BuffManager>().AddBuff((BaseBuff)Activator.CreateInstance(type, new object[] { BCT }), target);
            }
        }

        /// <summary>
        /// Applies, waits and recalculates at least once: with an interval of 0.5 and a duration of
        /// 2, buffs go out at elapsed 0, 0.5, 1 and 1.5, and the loop ends when atkTime reaches 2.
        /// </summary>
        protected IEnumerator RepeatAddBuff(SkillDeployer deployer, string buffName, BuffContinuousType BCT = BuffContinuousType.Common)
        {
            float atkTime = 0;
            do
            {
                AddBuff(deployer, buffName, BCT);
                yield return new WaitForSeconds(deployer.SkillData.skillDamageInterval);
                atkTime += deployer.SkillData.skillDamageInterval;
                // Refreshes the targets from the trigger contacts so the next round reaches
                // whoever is inside then.
                deployer.CalculateTargets();
            } while (atkTime < deployer.SkillData.skillDurationTime);
            yield break;
        }

        protected string MakeBuffName(string buffName)
        {
            // Turns "Burn" into "Skill.BurnBuff", the full type name AddBuff resolves.
            return $"Skill.{buffName}Buff";
        }
    }

    /// <summary>
    /// 灼烧状态一次性赋予
    /// </summary>
    class BurnSImpact : IImpactEffect
    {
        /// <summary>
        /// Targets the skill owner itself, not the attack targets, and always uses the Common
        /// continuous type.
        /// </summary>
        public void Execute(SkillDeployer deployer)
        {
            Transform owner = deployer.SkillData.skillOwner.transform;
            owner.GetComponent<BuffManager>().AddBuff(new BurnBuff(BuffContinuousType.Common), owner);
        }
    }

    /// <summary>
    /// 灼烧状态持续赋予
    /// </summary>
    class BurnTImpact : AddBuffImpact
    {
    
        public override void Execute(SkillDeployer deployer)
        {
            // The coroutine runs on the deployer, so it stops if the deployer's GameObject is
            // deactivated or destroyed.
            deployer.StartCoroutine(RepeatAddBuff(deployer, MakeBuffName("Burn")));
        }
    }

    
    /// <summary>
    /// 冰冻状态一次性赋予
    /// </summary>
    class FrozenSImpact : IImpactEffect
    {
        public void Execute(SkillDeployer deployer)
        {
            Transform owner = deployer.SkillData.skillOwner.transform;
            owner.GetComponent<BuffManager>().AddBuff(new FrozenBuff(BuffContinuousType.Common), owner);
        }
    }

    /// <summary>
    /// 冰冻状态持续赋予
    /// </summary>
    class FrozenTImpact : AddBuffImpact
    {
      
        public override void Execute(SkillDeployer deployer)
        {
            deployer.StartCoroutine(RepeatAddBuff(deployer, MakeBuffName("Frozen")));
        }
    }

    /// <summary>
    /// 闪电状态一次性赋予
    /// </summary>
    class LightningSImpact : IImpactEffect
    {
        public void Execute(SkillDeployer deployer)
        {
            Transform owner = deployer.SkillData.skillOwner.transform;
            owner.GetComponent<BuffManager>().AddBuff(new LightningBuff(BuffContinuousType.Common), owner);
        }
    }

    /// <summary>
    /// 闪电状态持续赋予
    /// </summary>
    class LightningTImpact : AddBuffImpact
    {

        public override void Execute(SkillDeployer deployer)
        {
            deployer.StartCoroutine(RepeatAddBuff(deployer, MakeBuffName("Lightning")));
        }
    }

    /// <summary>
    /// 迟缓状态一次性赋予
    /// </summary>
    class RetardSImpact : IImpactEffect
    {
        public void Execute(SkillDeployer deployer)
        {
            Transform owner = deployer.SkillData.skillOwner.transform;
            owner.GetComponent<BuffManager>().AddBuff(new RetardBuff(BuffContinuousType.Common), owner);
        }
    }

    /// <summary>
    /// 迟缓状态持续赋予
    /// </summary>
    class RetardTImpact : AddBuffImpact
    {

        public override void Execute(SkillDeployer deployer)
        {
            deployer.StartCoroutine(RepeatAddBuff(deployer, MakeBuffName("Retard")));
        }
    }

    /// <summary>
    /// 眩晕状态一次性赋予
    /// </summary>
    class VertigoSImpact : IImpactEffect
    {
        public void Execute(SkillDeployer deployer)
        {
            Transform owner = deployer.SkillData.skillOwner.transform;
            owner.GetComponent<BuffManager>().AddBuff(new VertigoBuff(BuffContinuousType.Common), owner);
        }
    }

    /// <summary>
    /// 眩晕状态持续赋予
    /// </summary>
    class VertigoTImpact : AddBuffImpact
    {

        public override void Execute(SkillDeployer deployer)
        {
            deployer.StartCoroutine(RepeatAddBuff(deployer, MakeBuffName("Vertigo")));
        }
    }
}
