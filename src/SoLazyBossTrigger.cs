/*
 * Fires at or within 70% of the shortest range. With a shortest range of 1 that is 0.7, just
 * inside the 0.8 where SawTargetBossTrigger stops firing.
 */
using UnityEngine;

/// <summary>
/// 最小距离
/// </summary>
public class SoLazyBossTrigger : BossFSMTrigger
{

    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position)  <= fsm.boss.GetMiniDistance()*0.7;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.SoLazy;
    }
}
