/*
 * Fires below 80% of skill four's range when IsCanSkill holds. It measures between transforms, not
 * foot points, and a range of 0 never fires.
 */
using UnityEngine;

/// <summary>
/// 进入技能4范围
/// </summary>
public class CanSkillFourBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return Vector2.Distance(fsm.targetTF.position, fsm.transform.position) < fsm.boss.SkillFourDistance*0.8 && fsm.boss.IsCanSkill;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.CanSkillFour;
    }
}
