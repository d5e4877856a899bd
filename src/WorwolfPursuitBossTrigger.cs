/*
 * Rage pursuit trigger. It has the same conditions as SawTargetBossTrigger, but works only once
 * isAngry is set and needs a much larger gap, beyond three times the shortest range. With a
 * shortest range of 1, that means beyond 3.
 */
using UnityEngine;

/// <summary>
/// 狼狗追踪触发器（存疑）
/// </summary>
public class WorwolfPursuitBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        if (fsm.targetTF == null) return false;
        float distance = Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position);
        return fsm.boss.isAngry && fsm.targetTF != null && !fsm.boss.isAttacking && fsm.targetTF.GetComponent<EntityStatus>().HP > 0 && fsm.boss.IsCanAction && distance > fsm.boss.GetMiniDistance() * 3f;

    }

    public override void Init()
    {

        triggerID = BossTriggerID.WorwolfPursuit;
    }
}
