/*
 * A temporary summoner that spawns a skill's prefabs from the object pool in waves and then
 * returns itself to the pool. InitSummoner stores the data and target, seeds aimPoint and its step
 * from skillData.aimPoint, activates the object and starts the SummonSkill coroutine. Each wave
 * spawns summonNum objects placed by SummonType: type 1 steps outward along the line to the
 * target, type 2 uses the summoner's position, and type 3 scatters around the target. Each spawned
 * object is mirrored if it lies left of the owner, then either deployed and scheduled for
 * collection or reset to run by itself; Corps objects are also rotated toward targetPoint.
 */
using Skill;
using Skill.SkillConfigCreater;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    public class SkillSummoner : MonoBehaviour,IResetable
    {
        private SkillData skillData;
        /// <summary>
        /// Distance from the summoner for the next type 1 spawn; it grows by justPoint after each
        /// use.
        /// </summary>
        private float aimPoint;
        /// <summary>
        /// Step added to aimPoint after each type 1 spawn, fixed at skillData.aimPoint.
        /// </summary>
        private float justPoint;
        public Vector3 targetPoint;
        /// <summary>
        /// Number of waves already spawned.
        /// </summary>
        private int temporaryCount = 0;
        /// <summary>
        /// Number of objects spawned in the current wave; set back to zero after each wave.
        /// </summary>
        private int temporaryNum = 0;
       

        /// <summary>
        /// 技能分布类型1的返回坐标方法
        /// </summary>
        /// <param name="point"></param>
        private Vector3 FindTypeOneTargetPoint(Vector3 point)
        {
            //末位置向量
            Vector3 endPos = Vector3.zero;
            //初始位置
            Vector3 startPos = transform.position;
            //目标位置
            Vector3 targetPos = point;
            //向量直线距离
            float toDistance = Vector3.Distance(startPos, targetPos);
            //向量方向
            Vector3 dir = (targetPos - startPos).normalized;
            //目标距离
            float distance = aimPoint;
            //叠加目标距离
            aimPoint += justPoint;
            //召唤坐标 方向 *目标距离 +初始位置
            endPos = dir * distance + startPos;
            // Example: with aimPoint starting at 1, successive spawns land 1, 2 and 3 units from
            // the summoner toward the point.
            return endPos;
        }
        /// <summary>
        /// 技能分布类型3的返回坐标方法
        /// </summary>
        /// <param name="point"></param>
        private Vector3 FindRandomTargetPoint(Vector3 point)
        {
            // Each axis offset is uniform between -0.5 and 0.5, so spawns fall in a 1 by 1 square
            // centred on the point.
            float distanceX = Random.Range(-0.5f, 0.5f);
            float distanceY = Random.Range(-0.5f, 0.5f);

            return new Vector3(distanceX, distanceY, 0) + point;
        }
       /// <summary>
       /// 开始召唤
       /// </summary>
        public void BeganSummon()
        {
            StartCoroutine(SummonSkill());
        }
        /// <summary>
        /// 召唤技能协程
        /// </summary>
        /// <returns></returns>
        private IEnumerator SummonSkill()
        {
            GameObject summonObject = null;
            // summonCount 3 with summonInterval 0.5 gives waves at 0, 0.5 and 1 seconds, with no
            // wait before the first.
            while (temporaryCount < skillData.summonCount)
            {
                if (temporaryCount > 0)
                {
                    yield return new WaitForSeconds(skillData.summonInterval);               
                }
                while (temporaryNum < skillData.summonNum)
                {
                    // SummonType must be 1, 2 or 3; for any other value nothing is spawned and
                    // summonObject keeps its previous value.
                    if (skillData.SummonType == 1)
                    {
                        Vector3 summonPoint;
                        // A single summon uses the target exactly; with several,
                        // skillData.targetPosition itself is shifted vertically each time, so the
                        // offsets add up across spawns and stay in the shared data.
                        if (skillData.summonNum <= 1)
                        {
                            summonPoint = skillData.targetPosition;
                        }
                        else
                        {
                            //多个召唤物时目标位置上下随机偏移
                            skillData.targetPosition += new Vector3(0, Random.Range(-0.5f, 0.5f), 0);
                            summonPoint = skillData.targetPosition;
                        }
                        // Only type 1 advances aimPoint, through FindTypeOneTargetPoint.
                        summonObject = GameObjectPool.instance.CreateObject(skillData.skillPrefabName, skillData.skillPrefab, FindTypeOneTargetPoint(summonPoint), transform.rotation, skillData);
                    }
                    else if (skillData.SummonType == 2)
                    {                  
                        summonObject = GameObjectPool.instance.CreateObject(skillData.skillPrefabName, skillData.skillPrefab, transform.position, transform.rotation, skillData);
                    }else if(skillData.SummonType == 3)
                    {
                        summonObject = GameObjectPool.instance.CreateObject(skillData.skillPrefabName, skillData.skillPrefab, FindRandomTargetPoint(skillData.targetPosition), transform.rotation, skillData);
                    }
                   
                    #region 判断当前物体需要摆放的方向
                    // Objects left of the owner get a 180 degree turn around y to mirror them,
                    // replacing the rotation passed to CreateObject.
                    if (summonObject.transform.position.x < skillData.skillOwner.transform.position.x)
                    {
                        summonObject.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                    }
                    #endregion
                   


                    #region 判断是否是需要自身产生效果
                    // Melee and RBullet objects are reset and left to run their own attack; every
                    // other type is collected by the pool after skillDurationTime, and Scope and
                    // Remote are also deployed immediately.
                    if (skillData.attackType != SkillAttackType.Melee && skillData.attackType != SkillAttackType.RBullet)
                    {
                        if (skillData.attackType == SkillAttackType.Scope || skillData.attackType == SkillAttackType.Remote)
                        {
                            //自动部署该技能
                            summonObject.GetComponent<SkillDeployer>().DeploySkill();
                        }
                        GameObjectPool.instance.CollectObject(summonObject, skillData.skillDurationTime);
                    }
                    else
                    {
                        summonObject.GetComponent<SkillDeployer>().OnReset();
                    }
                    #endregion

                    #region 子弹飞行角度
                    // Corps angle: with the target straight above, the angle from up is 0, plus 90
                    // gives 90; with it straight right, 90 is negated to -90, plus 90 gives 0.
                    if (skillData.attackType == SkillAttackType.Corps)
                    {
                        Transform tb = summonObject.transform;
                        //攻击角度计算
                        float m_fireAngle = Vector2.Angle(targetPoint - tb.position, Vector2.up);
                      
                        if (targetPoint.x > tb.position.x)
                        {
                            m_fireAngle = -m_fireAngle;
                        }
                        m_fireAngle += 90;
                        tb.eulerAngles = new Vector3(0, 0, m_fireAngle);
                    }
                    #endregion
                    temporaryNum++;
                }
                // Without this reset the next wave's inner loop would spawn nothing.
                temporaryNum = 0;
                temporaryCount++;
            }
            // The summoner returns itself to the pool once every wave has been spawned.
            DestroySummon();
        }
        /// <summary>
        /// 毁灭召唤师
        /// </summary>
        public void DestroySummon()
        {
            GameObjectPool.instance.CollectObject(gameObject);
        }
        /// <summary>
        /// 初始化召唤师
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="TargetPoint"></param>
        public void InitSummoner(SkillData skill, Vector3 TargetPoint)
        {
            skillData = skill;
            targetPoint = TargetPoint;
            // aimPoint and justPoint both start at skillData.aimPoint, so the first type 1 spawn
            // is one step out from the summoner.
            aimPoint = justPoint = skillData.aimPoint;
            // The object is activated first because StartCoroutine cannot start a coroutine on an
            // inactive GameObject.
            gameObject.SetActive(true);
            BeganSummon();
        }
       
        public void OnReset()
        {
            // Clears the wave counter and aim distance for reuse; temporaryNum is already zero
            // after a completed run.
            aimPoint = 0;
            temporaryCount = 0;
        }

    }
}
