/*
 * Drives a boss projectile. Init places it at the owner's point and stores the target point and
 * skill data; Start resets targetPoint to the Player-tagged object's position and gathers the
 * objects carrying the skill's target tags. On each physics step the bullet stops and plays "boom"
 * when a living target is close. Otherwise it flies along the aim direction and is destroyed after
 * it travels BulletHP units from its owner. A trigger contact with a target-tagged collider starts
 * the boom and damages every living tagged object within BulletDistance. It also sets isDamaging,
 * which stops the movement updates.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossBulletSkillDeployer : MonoBehaviour
{
    Vector2 targetPoint;
    Vector2 ownerPoint;
    Skill.SkillData skill;
    float m_fireAngle = 0.0f;
    bool isDamaging;
    
    public float BulletSpeed = 1f;
    public float BulletHP = 2f;
    public float BulletDistance = 1f;
    //用于判断攻击对象是否存活;
    List<GameObject[]> Targets;

    //获取子弹动画器;
    Animator anim;

    void Start() {
        targetPoint = GameObject.FindWithTag("Player").transform.position;
        ownerPoint = transform.position;
        Targets = new List<GameObject[]>();

        anim = GetComponent<Animator>();
        foreach (var item in skill.skillAttackTargetTags) {
            Targets.Add(GameObject.FindGameObjectsWithTag(item));
        }
    }
    void FixedUpdate() {
        if (targetPoint.x < ownerPoint.x) {
            GetComponent<SpriteRenderer>().flipX = true;
            m_fireAngle = -m_fireAngle;
        }
        Vector3 dir = (targetPoint - ownerPoint).normalized;   //方向*距离-》终点距离
        float LastDistance = skill.skillAttackDistance;
        Vector3 dirLength = dir * LastDistance;
        // Subtracting the bullet's position back out below leaves only dir, so the velocity is dir
        // times BulletSpeed, whatever skillAttackDistance is.
        dirLength = dirLength + transform.position;
        foreach(var targets in Targets) {
            foreach(var target in targets) {
                // With BulletDistance 1, a living target within 0.8 stops the bullet and starts the
                // boom animation.
                if (target != null && target.GetComponent<EntityStatus>().HP > 0
                    && Vector2.Distance(target.transform.position,transform.position) <= BulletDistance - 0.2) {
                   
                    transform.GetComponent<Rigidbody2D>().velocity = (dirLength - transform.position).normalized * 0;
                    anim.SetBool("boom", true);


                    return;
                }
            }
        }
        if (!isDamaging) {
            
            transform.GetComponent<Rigidbody2D>().velocity = (dirLength - transform.position).normalized * BulletSpeed;
            transform.eulerAngles = new Vector3(0, 0, m_fireAngle);
            // BulletHP acts as a range: with 2, the bullet is destroyed once it is 2 units from
            // the point it was fired from.
            if (Vector3.Distance(transform.position, ownerPoint) >= BulletHP) {
                DestroyBullet();
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other) {
        foreach (var item in skill.skillAttackTargetTags) {

            if (other.tag == item) {
                transform.GetComponent<Animator>().SetBool("boom", true);

                BeginDamage();
            }
        }
    }
    void BeginDamage() {
        isDamaging = true;
        foreach (var item in skill.skillAttackTargetTags) {
            foreach (var target in GameObject.FindGameObjectsWithTag(item)) {
                // Uses the full BulletDistance, wider than the stop radius in FixedUpdate, which
                // is 0.2 smaller, so a target that halted the bullet is also in damage range.
                if (target.GetComponent<EntityStatus>().HP > 0
                    && Vector2.Distance(target.transform.position, transform.position) <= BulletDistance) {
                    target.GetComponent<EntityStatus>().OnDamage((int)skill.skillDamage, transform, "Physics", 1);
                }
            }
        }
    }
    void DestroyBullet() {
        Destroy(gameObject);
    }
    public void Init(Vector2 tPoint,Vector2 oPoint, Skill.SkillData skillData) {
        transform.position = oPoint;
        targetPoint = tPoint;
        ownerPoint = oPoint;
        skill = skillData;
    }
}
