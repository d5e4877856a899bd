/*
 * A projectile deployer whose setup happens in OnReset, which SkillSummoner calls for Melee and
 * RBullet skills. OnReset copies the target position from SkillData, rotates RBullet sprites
 * toward it, refreshes per-tag target arrays and restores the lifetime. FixedUpdate counts
 * BulletHP down as seconds and returns the object to the pool at zero, and it sets the velocity
 * toward the target only on the first step after a reset. When the trigger meets an object
 * carrying one of the skill's target tags, the bullet stops and sets the animator's "boom" flag;
 * damage is applied through DeploySkill, which runs the configured impacts on the targets in
 * range.
 */
using System.Collections.Generic;
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    public class BulletSkillDeployer : SkillDeployer,IResetable
    {
        private float BulletSpeed = 5f;
        public float BulletHP = 3f;
        public float RealHp = 3f;
        public float BulletDistance = 0.5f;
        private Vector3 m_targetPosition;
        private float m_fireAngle;
        private bool isrun;
        private bool isDamaging;
        private Animator anim;
        private List<GameObject[]> Targets;

        private void Start()
        {
            Targets = new List<GameObject[]>();
        }
        /// <summary>
        /// 根据时间计算终点位置
        /// </summary>
        private Vector3 FindTargetPoint(SkillData skill)
        {
            //末位置向量
            Vector3 endPos = Vector3.zero;
            //初始位置
            Vector3 startPos = transform.position;
            //目标位置
            Vector3 targetPos = skill.targetPosition;
            //向量直线距离
            float toDistance = Vector3.Distance(startPos, targetPos);
            Vector3 dir = (targetPos - startPos).normalized;
            float distance = BulletHP;

            endPos = dir * distance + startPos;
            return endPos;
        }
        private void FixedUpdate()
        {
            // Time.deltaTime inside FixedUpdate returns the fixed step, so BulletHP falls in real
            // seconds: with RealHp 3 the bullet lives about 3 seconds.
            BulletHP-=Time.deltaTime;
            if(BulletHP<=0)
            {
                // Returning to the pool does not end this method, so the remaining lines of this
                // step still run.
                DestroyBullet();
            }

            // isrun limits the velocity assignment to one step after each reset; the Rigidbody2D
            // keeps that velocity afterwards.
            if(isrun)
            {
                return;
            }

            if (!isDamaging)
            {
                transform.GetComponent<Rigidbody2D>().velocity = (m_targetPosition - transform.position).normalized * BulletSpeed;
                isrun = true;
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

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Skips the Player's trigger colliders, so only a non-trigger player collider counts
            // as a contact.
            if (collision.isTrigger && collision.tag.Equals("Player"))
            {
                return;
            }

            foreach (string tag in skillData.skillAttackTargetTags)
            {
                // isDamaging lets only the first matching contact stop the bullet and start the
                // explosion; OnReset clears it.
                if (collision.tag.Equals(tag) && !isDamaging)
                {
                    isDamaging = true;
                    transform.GetComponent<Rigidbody2D>().velocity = (m_targetPosition - transform.position).normalized * 0f;
                    anim.SetBool("boom", true);
                }
            }
        }

        public override void OnReset()
        {
            // The target is copied once per reset, so the flight direction stays fixed even if
            // SkillData.targetPosition changes later.
            m_targetPosition = skillData == null ? Vector3.zero : skillData.targetPosition;
            //火箭筒角度计算
            if (skillData.attackType == SkillAttackType.RBullet)
            {
                // Example: with the target straight right, the angle from up is 90, negated to -90
                // because the target lies right, then 90 is added to give 0, so a sprite drawn
                // facing right points at the target.
                m_fireAngle = Vector2.Angle(m_targetPosition - transform.position, Vector2.up);

                if (m_targetPosition.x > transform.position.x)
                {
                    m_fireAngle = -m_fireAngle;
                }
                m_fireAngle += 90;
                transform.eulerAngles = new Vector3(0, 0, m_fireAngle);
            }

            // Targets holds one array per target tag and is rebuilt on every reset.
            if (Targets == null)
            {
                Targets = new List<GameObject[]>();
            }
            else
            {
                Targets.Clear();
            }
            if (anim == null)
            {
                anim = GetComponent<Animator>();
            }

            foreach (string tag in skillData.skillAttackTargetTags)
            {
                Targets.Add(GameObject.FindGameObjectsWithTag(tag));
            }
            isDamaging = false;
            isrun = false;
            // Restores the lifetime that FixedUpdate used up.
            BulletHP = RealHp;
        }
    }
}
