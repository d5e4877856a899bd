/*
 * Rage trigger. It fires within 80% of skill three's range once HP is at or below AngryHp, and
 * only while isAngry is unset. Cooldowns are not checked.
 */
using UnityEngine;
/// <summary>
/// 进入技能3范围
/// </summary>
public class CanSkillThrBossTrigger : BossFSMTrigger
{


    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position) < fsm.boss.SkillThrDistance * 0.8
            && fsm.boss.GetComponent<EntityStatus>().HP <= fsm.boss.AngryHp&&!fsm.boss.isAngry;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.CanSkillThr;
    }
}
