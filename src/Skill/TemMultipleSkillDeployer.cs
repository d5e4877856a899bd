/*
 * Spawns copies of a prefab over time. InitSummoner stores the settings, activates the object and
 * starts a coroutine that waits the interval before each spawn until summonCount is reached; it
 * then hands this object back to the GameObjectPool. Type 1 places each copy on the line toward
 * targetPoint, one range step farther each time, and type 2 places them at the deployer. OnReset
 * clears the step and the counter so a pooled deployer can run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    public class TemMultipleSkillDeployer : SkillDeployer,IResetable
    {
        public int summonCount=1;
        private float time;//生成间隔时间
        public GameObject SummonTarget;
        public int SummonType;// 召唤目标类型1.远程召唤2.自身召唤
        public Vector3 targetPoint;
        private float aimPoint;//射程
        private float justPoint;//技能的释放位置
        private int temporaryCount;
        /// <summary>
        /// Returns the point aimPoint units from the deployer toward point, then advances aimPoint
        /// by justPoint; with a range of 3, spawns land 3, 6 and 9 units out.
        /// </summary>
        Vector3 FindTypeOneTargetPoint(Vector3 point)
        {
            var tem = Vector3.zero;
            var distance = Vector3.Distance(transform.position, point);
            var direction = (point - transform.position).normalized;
            var coord = aimPoint;
            aimPoint += justPoint;
            return direction * coord + transform.position;
        }

        public override void DeploySkill()
        {
            StartCoroutine(SummonSkill());
        }
        //召唤的第二种方式
        IEnumerator SummonSkill()
        {
            // Any SummonType other than 1 or 2 spawns nothing, and the deployer is collected at
            // once.
            if (SummonType == 1)
            {
                while (temporaryCount < summonCount)
                {


                    yield return new WaitForSeconds(time);
                    // The prefab is loaded by the name of SummonTarget, so ResourceManager must be
                    // able to find it under that name.
                    GameObject point = Instantiate(ResourceManager.Load<GameObject>(SummonTarget.name));
                    point.transform.position = FindTypeOneTargetPoint(targetPoint);
                    point.SetActive(true);
                    temporaryCount++;
                }
            }
            else if (SummonType == 2)
            {
                while (temporaryCount < summonCount)
                {


                    yield return new WaitForSeconds(time);
                    GameObject point = Instantiate(ResourceManager.Load<GameObject>(SummonTarget.name));
                    point.transform.position = transform.position;
                    point.SetActive(true);
                    temporaryCount++;
                }
            }

            // temporaryCount keeps its value until OnReset, so calling DeploySkill again without a
            // reset spawns nothing and collects straight away.
            DestroySummon();
        }
        public void DestroySummon()
        {
            MonoSingleton<GameObjectPool>.instance.CollectObject(this.gameObject, 0f);
        }

        /// <summary>
        /// 初始化召唤器并开始召唤
        /// </summary>
        /// <param name="summonCount">召唤数量</param>
        /// <param name="SummonType">召唤类型</param>
        /// <param name="SummonTarget">召唤目标</param>
        /// <param name="TargetPoint">目标点</param>
        /// <param name="aimPoint">射程</param>
        /// <param name="time">间隔时间</param>
        public void InitSummoner(int summonCount, int SummonType, GameObject SummonTarget, Vector3 TargetPoint, float aimPoint, float time)
        {
            this.summonCount = summonCount;
            this.SummonType = SummonType;
            this.SummonTarget = SummonTarget;
            this.targetPoint = TargetPoint;
            this.aimPoint = aimPoint;
            // justPoint keeps the original range as the fixed step while aimPoint grows.
            this.justPoint = aimPoint;
            this.time = time;
            gameObject.SetActive(true);
            DeploySkill();
        }

        public void OnReset()
        {
            // aimPoint goes to 0, so only a new InitSummoner call restores the range; without one,
            // spawns would start at the deployer itself.
            aimPoint = 0;
            temporaryCount = 0;
        }
    }
}
