/*
 * Projectile deployer aimed by the mouse. Start and OnReset read the mouse's world position and
 * turn it into an end point BulletHP units from the spawn position in that direction. On each
 * physics step while isDamaging is false, it sets the velocity toward that point at BulletSpeed,
 * rotates the sprite to face it, and returns the object to the pool within 0.1 units of the point.
 * DeploySkill applies the configured impacts to the targets now in its trigger.
 */
using System.Collections.Generic;
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    public class TemBulletSkillDeployer : SkillDeployer,IResetable
    {
        private float BulletSpeed = 5f;
        public float BulletHP = 2f;
        public float BulletDistance = 0.5f;
        private Vector3 m_targetPosition;
        private float m_fireAngle;
        private bool isDamaging;
        private Animator anim;
        private List<GameObject[]> Targets;

        private void Start()
        {
            m_targetPosition = Input.mousePosition;
            m_targetPosition = Camera.main.ScreenToWorldPoint(m_targetPosition);
            m_targetPosition.z = 0;
            // Example: spawned at (0, 0) with the mouse at (10, 0) and BulletHP 2, the bullet
            // heads for (2, 0) and is collected there.
            m_targetPosition= FindTargetPoint(m_targetPosition);
            
        }
        /// <summary>
        /// 根据时间计算终点位置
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
            // BulletHP is used here as the travel distance.
            float distance = BulletHP;

            endPos = dir * distance + startPos;
            return endPos;
        }
        private void FixedUpdate()
        {

            // The unsigned angle from up is recomputed on every step so the sprite keeps facing
            // the end point.
            m_fireAngle = Vector2.Angle(m_targetPosition - transform.position, Vector2.up);
            // The sign flip compares the end point with the Player, found by tag on every step,
            // rather than with the bullet.
            if (m_targetPosition.x>GameObject.FindWithTag("Player").transform.position.x)
            {
                m_fireAngle = -m_fireAngle;
            }
            if (!isDamaging)
            {
                transform.GetComponent<Rigidbody2D>().velocity = (m_targetPosition - transform.position).normalized * BulletSpeed;
                transform.eulerAngles = new Vector3(0, 0, m_fireAngle);
                // Reaching within 0.1 units of the end point ends the flight by returning the
                // object to the pool.
                if (Vector3.Distance(transform.position, m_targetPosition) <= 0.1)
                {
                    DestroyBullet();
                }
            }

        }

        /// <summary>
        /// 毁灭子弹
        /// </summary>
        private void DestroyBullet()
        {
            GameObjectPool.instance.CollectObject(gameObject);
        }
        public override void DeploySkill()
        {
            CalculateTargets();
            ImpactTargets();
           
        }

        public void OnReset()
        {
            // Recomputes the end point from the current mouse position, so a reused bullet aims
            // afresh instead of at its old point.
            m_targetPosition = Input.mousePosition;
            m_targetPosition = Camera.main.ScreenToWorldPoint(m_targetPosition);
            m_targetPosition.z = 0;
            m_targetPosition = FindTargetPoint(m_targetPosition);
            if (Targets == null)
            {
                Targets = new List<GameObject[]>();
            }
            if (anim == null)
            {
                anim = GetComponent<Animator>();
            }
        }
    }
}
