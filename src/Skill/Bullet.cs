/*
 * Moves a projectile in a straight line toward the point under the mouse, placed at the skill's
 * attack distance, and destroys it on arrival. Start reads the mouse and the sibling deployer's
 * SkillData once, so the aim is fixed at spawn. Each physics step then re-aims the velocity and
 * rotation toward that stored point.
 */
using UnityEngine;

namespace Skill
{
    /// <summary>
    /// 朝鼠标方向飞行的子弹
    /// </summary>
    internal class Bullet : MonoBehaviour
    {
        private float BulletSpeed = 5f;
        private SkillData skill;
        private SkillDeployer skillDeployer;
        private Vector3 m_mousePosition;
        private float m_fireAngle;

        private void Start()
        {
            m_mousePosition = Input.mousePosition;
            m_mousePosition = Camera.main.ScreenToWorldPoint(m_mousePosition);
            m_mousePosition.z = 0;
            skillDeployer = GetComponent<SkillDeployer>();
            skill = skillDeployer.SkillData;
            // The end point is always skillAttackDistance from the spawn position along the mouse
            // direction, even if the mouse is nearer: with a distance of 3 and the mouse 1 unit to
            // the right, the bullet flies to 3 units right.
            m_mousePosition = FindTargetPoint(m_mousePosition, skill);
        }
        /// <summary>
        /// 按技能攻击距离计算终点位置
        /// </summary>
        private Vector3 FindTargetPoint(Vector3 point, SkillData skill)
        {
            //初始位置
            Vector3 startPos = transform.position;
            Vector3 dir = (point - startPos).normalized;
            float distance = skill.skillAttackDistance;

            return dir * distance + startPos;
        }

        /// <summary>
        /// Start sets the same two fields from the sibling SkillDeployer, so whichever runs later
        /// decides their values.
        /// </summary>
        public void Init(SkillData skillData, SkillDeployer skillDeployer)
        {
            this.skillDeployer = skillDeployer;
            skill = skillData;
        }

        private void FixedUpdate()
        {
            m_fireAngle = Vector2.Angle(m_mousePosition - transform.position, Vector2.up);
            // Vector2.Angle is unsigned, so the angle is negated when the point lies right of the
            // owner to turn the sprite clockwise.
            if (m_mousePosition.x > skill.skillOwner.transform.position.x)
            {
                m_fireAngle = -m_fireAngle;
            }
            transform.GetComponent<Rigidbody2D>().velocity = (m_mousePosition - transform.position).normalized * BulletSpeed;
            transform.eulerAngles = new Vector3(0, 0, m_fireAngle);
            // Arrival counts within 0.1 units of the end point.
            if (Vector3.Distance(transform.position, m_mousePosition) <= 0.1)
            {
                DestroyBullet();
            }
        }

        /// <summary>
        /// 毁灭子弹
        /// </summary>
        private void DestroyBullet()
        {
            Destroy(gameObject);
        }
    }
}
