/*
 * Fires when the two foot points are within 80% of the attack range and IsCanAttack holds. With
 * range 1, that means 0.8 or closer.
 */
using UnityEngine;

/// <summary>
/// 进入攻击范围
/// </summary>
public class CanAttackBossTrigger : BossFSMTrigger
{


    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position) <= fsm.boss.AttackDistance*0.8 && fsm.boss.IsCanAttack;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.CanAttack;
    }
}
