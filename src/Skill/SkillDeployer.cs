/*
 * Base for all skill deployers: it holds a skill's data, builds a target selector and an impact
 * list from that data, and tracks which tagged objects are touching its trigger. Assigning
 * SkillData builds both through DeployerConfigFactory, so the data must be set before
 * ImpactTargets or the selector overload is used. OnTriggerStay2D adds matching colliders to
 * targetsDic and OnTriggerExit2D removes them. CalculateTargets copies those keys into
 * skillData.skillAttackTarget, which the impacts then read.
 */
using Skill;
using Skill.SkillConfigCreater;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Skill 
{
    /// <summary>
    /// 技能部署器
    /// </summary>
    public abstract class SkillDeployer : MonoBehaviour,IResetable
    {
        //判断贝儿和敌人是否在技能攻击范围内工具字典
        private Dictionary<GameObject, bool> targetsDic = new Dictionary<GameObject, bool>();
        //目标列表
        private List<GameObject> targets = new List<GameObject>();
        /// <summary>
        /// 技能数据
        /// </summary>
        protected SkillData skillData;

        /// <summary>
        /// Built from skillData in InitDeployer; only the CalculateTargets overload that takes a
        /// bool uses it.
        /// </summary>
        private IAttackSelector selector;

        /// <summary>
        /// ImpactTargets passes this deployer to each effect, in the order the factory returned
        /// them.
        /// </summary>
        private IImpactEffect[] impactArray;
        /// <summary>
        /// 部署技能
        /// </summary>
        public abstract void DeploySkill();
        /// <summary>
        /// 回收技能
        /// </summary>
        public void CollectSkill()
        {
            GameObjectPool.instance.CollectObject(gameObject);
        }

        public SkillData SkillData
        {
            get => skillData;
            // Each assignment rebuilds the selector and impacts, so a reused deployer follows its
            // newest data.
            set
            {
                skillData = value;
                InitDeployer();
            }
        }
        private void InitDeployer()
        {
            #region 创建技能攻击目标选择器
            selector = DeployerConfigFactory.CreateAttackSelector(skillData);
            #endregion
            #region 创建技能特效集合
            impactArray = DeployerConfigFactory.CreateImpactEffects(skillData);

            #endregion
        }
       
        /// <summary>
        /// 计算目标
        /// </summary>
        public void CalculateTargets()
        {
            // Only the keys, meaning the objects now in the trigger, become the target array; the
            // list is cleared after each copy, so an empty trigger yields an empty array.
            foreach(GameObject obj in targetsDic.Keys)
            {
                targets.Add(obj);
            }
            skillData.skillAttackTarget = targets.ToArray();
            targets.Clear();
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            // Contacts can arrive before SkillData is set, and those are ignored.
            if (skillData == null)
            {
                return;
            }

            string tag = collision.tag;
            // Player trigger colliders are skipped, so only a non-trigger player collider can be a
            // target.
            if (collision.isTrigger && tag.Equals("Player"))
            {
                return;
            }

            foreach (string t in skillData.skillAttackTargetTags)
            {
                if (tag.Equals(t))
                {
                    // Stay fires on every physics step while touching, so the key check keeps each
                    // object listed once.
                    if (!targetsDic.ContainsKey(collision.gameObject))
                    {
                        targetsDic.Add(collision.gameObject, false);
                    }
                }
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            GameObject obj = collision.gameObject;
            if (obj != null)
            {
                if (targetsDic.ContainsKey(obj))
                {
                    targetsDic.Remove(obj);
                }
            }
        }


        /// <summary>
        /// Replaces the trigger-based targets with the selector's choice, worked out relative to
        /// this transform.
        /// </summary>
        public void CalculateTargets(bool useSelector)
        {
            skillData.skillAttackTarget = selector.SelectTarget(skillData,transform);
        }

        public void ImpactTargets()
        {
            foreach (var item in impactArray)
            {
                item.Execute(this);
            }
        }
        /// <summary>
        /// 复位
        /// </summary>
        public virtual void OnReset()
        {

        }
    }
}
