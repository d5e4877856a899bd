/*
 * Dash-and-explode skill for the fire boss. Up records the target point and the boss's feet, then
 * enables the component. After a 2 s wind-up, FixedUpdate drives the boss toward the point and
 * hits anything it touches on the way. On arrival it stops and sets the "boom" animator flag.
 * BeginDamage then deals the explosion hit, stuns the boss and starts a 3 s skill cooldown. The
 * enabled flag doubles as a busy flag, and Close resets everything for the next use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Skill;

class FireBossSkillTwo : MonoBehaviour
{
    Transform footPoint;
    SkillData skill;
    Vector2 targetPoint;
    public float VertigoTime = 5;
    public float SuSpeed = 10;
    Animator anim;
    bool isDamaging = false;
    List<GameObject[]> Targets;
    BossFSMBase fsm;
    Vector2 ownerPoint;
    bool isCool = false;
    public void Up(SkillData skill, Vector3 tPoint, BossFSMBase fsm)
    {
        // A call while the component is enabled, meaning a dash is already running, is ignored.
        if (!GetComponent<FireBossSkillTwo>().enabled)
        {
            this.skill = skill;
            if (Targets == null)
            {
                Targets = new List<GameObject[]>();
            }
            if (anim == null)
            {
                anim = GetComponent<Animator>();
            }
            targetPoint = tPoint;
            // The target point is fixed at call time; the dash does not follow the player
            // afterwards.
            ownerPoint = fsm.boss.GetFootPoint().position;
            footPoint = fsm.boss.GetFootPoint();
            this.fsm = fsm;
            foreach (var tag in skill.skillAttackTargetTags)
            {
                Targets.Add(GameObject.FindGameObjectsWithTag(tag));
            }
            GetComponent<FireBossSkillTwo>().enabled = true;
            StartCoroutine(Cool());
        }
    }
    IEnumerator Cool()
    {
        yield return new WaitForSeconds(2);
        isCool = true;
    }
    public void Close()
    {
        // Disabling first stops FixedUpdate, which would otherwise read the cleared fields.
        GetComponent<FireBossSkillTwo>().enabled = false;
        skill = null;
        targetPoint = Vector2.zero;
        ownerPoint = Vector2.zero;
        footPoint = null;
        fsm = null;
        Targets.Clear();
        isDamaging = false;
        isCool = false;
    }
    private void FixedUpdate()
    {
        Debug.Log("鬼畜坐标" + footPoint.position);
        // Nothing moves before the 2 s wind-up ends or once the explosion has begun.
        if (isCool && !isDamaging)
        {
            Chuangta();
            fsm.MoveToTarget(targetPoint, 1f, SuSpeed, 0.5f);
            // Arrival within 0.5 stops movement, and the flag is set again on each step until
            // BeginDamage clears it.
            if (Vector3.Distance(footPoint.position, targetPoint) <= 0.5)
            {
                fsm.MoveToTarget(targetPoint, 0f, 0, 0.5f);
                anim.SetBool("boom", true);
            }
        }
    }
    void Chuangta()
    {
        foreach (var tag in skill.skillAttackTargetTags)
        {

            foreach (var Temptarget in GameObject.FindGameObjectsWithTag(tag))
            {
                // Runs on every physics step of the dash, so a living target within 0.5 of the
                // boss's feet is hit on each step.
                if (Temptarget.GetComponent<EntityStatus>().HP > 0 && Vector2.Distance(Temptarget.transform.position, footPoint.position) <= 0.5f)
                {
                    Temptarget.GetComponent<EntityStatus>().OnDamage((int)skill.skillDamage, transform, "Physics", 1);
                }
            }
        }
    }
    void BeginDamage()
    {
        // Setting isDamaging first ends the dash loop in FixedUpdate.
        isDamaging = true;
        foreach (var tag in skill.skillAttackTargetTags)
        {

            foreach (var Temptarget in GameObject.FindGameObjectsWithTag(tag))
            {
                if (Temptarget.GetComponent<EntityStatus>().HP > 0 && Vector2.Distance(Temptarget.transform.position, footPoint.position) <= 0.5f)
                {
                    Temptarget.GetComponent<EntityStatus>().OnDamage((int)skill.skillDamage, transform, "Fire", 1);
                }
            }
        }
        // The vertigo buff goes on this object, which is the boss itself, for VertigoTime seconds.
        GetComponent<BuffManager>().AddBuff(new VertigoBuff(BuffContinuousType.Common), transform, 0, VertigoTime);
        anim.SetBool("boom", false);
        fsm.boss.SkillColling(3);
    }
}
