/*
 * Fires when the foot points are farther apart than the longest range from GetMaxDistance. No
 * cooldown is checked.
 */
using UnityEngine;

/// <summary>
/// 丢失目标
/// </summary>
public class MissingTargetBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position)>fsm.boss.GetMaxDistance();
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.MissingTarget;
    }
}
