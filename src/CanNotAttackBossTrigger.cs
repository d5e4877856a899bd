/*
 * Fires when the boss may not attack or the foot points are farther apart than its longest range.
 * Either alone is enough, so a cooldown trips it even at close range.
 */
using UnityEngine;

/// <summary>
/// 是否追丢
/// </summary>
public class CanNotAttackBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        float dis = Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position);
        return !fsm.boss.IsCanAttack || dis > fsm.boss.GetMaxDistance();

    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.CanNotAttack;
    }
}
