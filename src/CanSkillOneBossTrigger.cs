/*
 * Fires when the foot points are closer than 80% of skill one's range and IsCanSkill holds. A
 * range of 0 never fires.
 */
using UnityEngine;

/// <summary>
/// 进入技能1范围
/// </summary>
public class CanSkillOneBossTrigger : BossFSMTrigger
{


    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position) < fsm.boss.SkillOneDistance*0.8 && fsm.boss.IsCanSkill;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.CanSkillOne;
    }
}
