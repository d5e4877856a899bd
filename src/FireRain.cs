/*
 * Pooled falling-fire effect. BeginSkill stores the skill data and starts the animation.
 * BeginDamage hits every live object carrying one of the skill's target tags within HurtDistance.
 * OutFire returns the object to the pool, and OnReset clears state for reuse.
 */
using Skill;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 下落火焰
/// </summary>
public class FireRain : MonoBehaviour,IResetable
{
    SkillData skill; //技能数据
    Animator anim; //动画状态机
    List<GameObject[]> Targets;
    public float HurtDistance = 1;

    #region 状态

    // 开始技能
    public void BeginSkill(SkillData skill)
    {
        this.skill = skill;

        if(anim == null)
        {
            anim = GetComponent<Animator>();
        }

        anim.SetBool("start", true);
    }

    #endregion

    #region 事件

    // 施加范围伤害
    public void BeginDamage()
    {
        foreach(string tag in skill.skillAttackTargetTags)
        {
            // Targets is only created in OnReset, so OnReset must have run before this call or Add
            // throws.
            Targets.Add(GameObject.FindGameObjectsWithTag(tag));
        }

        foreach(string tag in skill.skillAttackTargetTags)
        {
           foreach(GameObject target in GameObject.FindGameObjectsWithTag(tag))
            {
                // Dead targets and those farther than HurtDistance are skipped; the damage is the
                // skill's value truncated to int.
                if(target.GetComponent<EntityStatus>().HP > 0 &&
                    Vector2.Distance(target.transform.position, transform.position) <= HurtDistance)
                {
                    target.GetComponent<EntityStatus>().OnDamage((int)skill.skillDamage, null, "Physics", 1);
                }
            }
        }
    }

    public void OutFire()
    {
        MonoSingleton<GameObjectPool>.instance.CollectObject(gameObject, 0);
    }
    #endregion
    //ResetInterfaces
    public void OnReset()
    {
        if(anim == null)
        {
            anim = GetComponent<Animator>();
        }
        if(Targets == null)
        {
            Targets = new List<GameObject[]>();
        }
        Targets.Clear();
        // Clearing start lets the next BeginSkill switch it on again.
        anim.SetBool("start", false);
    }
}
