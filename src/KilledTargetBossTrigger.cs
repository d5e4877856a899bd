/*
 * Fires once the FSM's target has HP of 0 or below, read from its EntityStatus component.
 */
using UnityEngine;

/// <summary>
/// 杀死玩家
/// </summary>
public class KilledTargetBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return fsm.targetTF.GetComponent<EntityStatus>().HP<=0;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.KilledTarget;
    }
}
