/*
 * Starts skills by spawning a temporary summoner prefab loaded from resources and handing it the
 * skill data and a target point. The first BeganSummon places the summoner slightly above a given
 * point. The second chooses the spawn point by attack type, using this object's position for close
 * and bullet types and the Player's position for Remote and Scope, then aims the skill at the
 * Player. Start finds the Player once by tag, and the second overload does nothing if none was
 * found.
 */
using Skill;
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    /// <summary>
    /// 技能召唤管理器
    /// </summary>
    public class SkillSummonManager : MonoBehaviour
    {
        public float BulletHP = 1.5f;

        private Vector3 targetPoint;
        private Transform PlayerTransform;

        // Start is called before the first frame update
        void Start()
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                PlayerTransform = player.transform;
            }
        }
        /// <summary>
        /// 开始召唤技能
        /// </summary>
        /// <param name="skillData"></param>
        public void BeganSummon(SkillData skillData, Vector3 thisPoint, Vector3 targetPoint)
        {
            //实例化一个临时技能召唤
            var g = Instantiate(ResourceManager.Load<GameObject>("TemSkillSummoner"));
            g.transform.position = thisPoint + new Vector3(0, 0.265f, 0);
                                                                           //设置临时召唤师的目标位置
            g.GetComponent<SkillSummoner>().InitSummoner(skillData, targetPoint);
        }
        /// <summary>
        /// 开始召唤技能
        /// </summary>
        /// <param name="skillData"></param>
        public void BeganSummon(SkillData skillData)
        {
            if (PlayerTransform == null)
            {
                return;
            }
            //攻击选定距离和贝儿距离近距离攻击式直接使用技能人位置
            if (skillData.attackType == SkillAttackType.Corps || skillData.attackType == SkillAttackType.Melee || skillData.attackType == SkillAttackType.RBullet || skillData.attackType == SkillAttackType.Buff || skillData.attackType == SkillAttackType.Attack || skillData.attackType == SkillAttackType.Bullet || skillData.attackType == SkillAttackType.Ntimes)
            {
                targetPoint = transform.position;
            }
            //远程攻击式技能使用贝儿的位置
            else if (skillData.attackType == SkillAttackType.Remote || skillData.attackType == SkillAttackType.Scope)
            {
                targetPoint = PlayerTransform.position;
                targetPoint.z = 0;
            }
            GameObject g = Instantiate(ResourceManager.Load<GameObject>("TemSkillSummoner"));
            g.transform.position = targetPoint;       
            //设置贝儿发出攻击坐标为贝儿目前的位置
            targetPoint = PlayerTransform.position;
            targetPoint.z = 0;
            // Writing into skillData changes the shared object that the summoner and its spawned
            // objects read.
            skillData.targetPosition = targetPoint;
            //设置临时召唤师的目标位置
            g.GetComponent<SkillSummoner>().InitSummoner(skillData, targetPoint);
        }
        /// <summary>
        /// Scales the direction toward the point by BulletHP: from a summoner at the origin toward
        /// (10, 0) with BulletHP 1.5, it returns (1.5, 0).
        /// </summary>
        private Vector3 FindTargetPoint(Vector3 point)
        {
            //末位置向量
            Vector3 endPos = Vector3.zero;
            //初始位置
            Vector3 startPos = transform.position;
            //目标位置
            Vector3 targetPos = point;
            //向量直线距离
            float toDistance = Vector3.Distance(startPos, targetPos);
            Vector3 dir = (targetPos - startPos).normalized;
            float distance = BulletHP;

            endPos = dir * distance + startPos;
            return endPos;
        }
    }
}
