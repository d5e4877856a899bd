/*
 * Pursuit trigger. It fires while the target is alive, the boss is not attacking and can act, and
 * the foot points are farther apart than the shortest range minus 0.2. With a shortest range of 1,
 * that means beyond 0.8.
 */
using UnityEngine;

/// <summary>
/// 未进入攻击范围
/// </summary>
public class SawTargetBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        if (fsm.targetTF == null) return false;
        float distance=Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position);
        return fsm.targetTF!=null && !fsm.boss.isAttacking && fsm.targetTF.GetComponent<EntityStatus>().HP > 0 && fsm.boss.IsCanAction&&distance>fsm.boss.GetMiniDistance()-0.2f;

    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.SawTarget;
    }
}
