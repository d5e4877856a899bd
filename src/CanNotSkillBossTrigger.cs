/*
 * Fires when skills are blocked (including by the attack cooldown) or the foot points are beyond
 * the longest range. Either condition alone is enough.
 */
using UnityEngine;

/// <summary>
/// 是否追丢
/// </summary>
public class CanNotSkillBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        float dis = Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position);
        return !fsm.boss.IsCanSkill || dis > fsm.boss.GetMaxDistance();

    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.CanNotSkill;
    }
}
