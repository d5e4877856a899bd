/*
 * Fire boss. At start it fills the base class's references and ranges, then implements the attack
 * and three skills. Skill ranges come from the order of the skills array, truncated to whole
 * numbers, and the normal attack has range 1. Each attack and skill starts a 3 s skill cooldown.
 * Skill two also starts a 25 s lockout and hands the dash to FireBossSkillTwo, and skill three
 * passes its work to a FireMaster component.
 */
using Pathfinding;
using Skill;
using System.Collections.Generic;
using UnityEngine;

public class FireBoss : BossData
{
    protected override void 掉落物品()
    {
    }

    public override void Dead()
    {
    }

    protected override void Start()
    {
        base.Start();
        footPoint = transform.Find("FootPoint");
        targetObject = GameObject.FindGameObjectWithTag("Player");
        thisAnim = GetComponent<Animator>();
        bossRigidBody = GetComponent<Rigidbody2D>();
        List<int> skillDistance = new List<int>();
        foreach (var skill in skills)
        {

            // The cast truncates, so a range of 2.7 becomes 2.
            skillDistance.Add((int)skill.skillAttackDistance);
        }
        SkillDistanceInit(skillDistance);
        attackDistance = 1;
    }

    /// <summary>
    /// 设置Boss技能的距离
    /// </summary>
    private void SkillDistanceInit(List<int> skillDistance)
    {
        // Slots are filled in array order. Skills beyond the fourth are ignored, and a missing
        // skill leaves its range at 0, which the range triggers never satisfy.
        if (skillDistance.Count > 0)
        {
            skillOneDistance = skillDistance[0];
        }
        if (skillDistance.Count > 1)
        {
            skillTwoDistance = skillDistance[1];
        }
        if (skillDistance.Count > 2)
        {
            skillThrDistance = skillDistance[2];
        }
        if (skillDistance.Count > 3)
        {
            skillFourDistance = skillDistance[3];
        }
    }

    void Update()
    {
        if (targetObject != null)
        {

            Vector3 playerPoint = targetObject.transform.position;
            // Turns toward the player only while the boss can act, so a frozen or stunned boss
            // keeps its facing.
            if (Vector2.Distance(footPoint.position, playerPoint) > 0 && IsCanAction)
            {
                LookAtPlayer();
            }
        }
    }

    /// <summary>
    /// 攻击动画过后
    /// </summary>
    public override void Attack()
    {
        GameObject targetObject = GameObject.FindGameObjectWithTag("Player");
        // Range is checked again when the hit lands, between transform positions, and a dead
        // player is skipped.
        if (targetObject != null && Vector2.Distance(targetObject.transform.position, transform.position) <= AttackDistance && targetObject.transform.GetComponent<EntityStatus>().HP > 0)
        {
            targetObject.transform.GetComponent<EntityStatus>().OnDamage(99999, transform, "Fire", 1);
        }
        // Even a plain attack delays skills by 3 s.
        SkillColling(3);
    }
    public override void SkillOne()
    {
        base.SkillOne();
        NowSkill nowSkill = UsingSkill(1);
        GameObject targetObject = GameObject.FindGameObjectWithTag("Player");
        // The newly instantiated projectile is aimed from the boss's position at the player's
        // current position.
        nowSkill.getSkillPrefab().GetComponent<BossBulletSkillDeployer>().Init(
            targetObject.transform.position, transform.position, nowSkill.getSkill()
        );
        SkillColling(3);
    }
    public override void SkillTwo()
    {
        base.SkillTwo();
        fsm = GetComponent<BossFSMBase>();
        FireBossSkillTwo skillTwo = GetComponent<FireBossSkillTwo>();
        SkillData skill = ArrayHelper.Find(skills, s => s.skillID == 2);
        GameObject targetObject = GameObject.FindGameObjectWithTag("Player");
        // Clearing isAttacking lifts the zero-speed rule in ChaseAtPlayer and the isAttacking
        // block in SawTargetBossTrigger.
        isAttacking = false;
        skillTwo.Up(skill, targetObject.transform.position, fsm);
        // Skill two is locked for 25 s; CanSkillTwoBossTrigger waits for AngryCool to reach 0.
        AngrySkillCooling(25);
    }
    public override void SkillThr()
    {
        base.SkillThr();
        NowSkill angeryskill = UsingSkill(3);
        // The two-argument overload is used, so the follow-up skill's prefab reaches FireMaster
        // uninstantiated.
        NowSkill lightskill = UsingSkill(4, 0);
        GameObject targetObject = GameObject.FindGameObjectWithTag("Player");
        angeryskill.getSkillPrefab().GetComponent<FireMaster>().BeginSkill(-4.2f, -3.88f, 3.83f, 1.64f, targetObject, gameObject, lightskill.getSkill(), lightskill.getSkillPrefab());
        SkillColling(3);
    }
    public override void BeDead()
    {
        base.BeDead();
        gameObject.SetActive(false);
    }

    public void Attacking()
    {

    }
}
