/*
 * Fires within 80% of skill two's range when skills are off cooldown and the separate AngryCool
 * lockout has run out. FireBoss sets that lockout to 25 s on each skill two.
 */
using UnityEngine;

/// <summary>
/// 进入技能2范围
/// </summary>
public class CanSkillTwoBossTrigger :BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        return Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position) < fsm.boss.SkillTwoDistance*0.8 && fsm.boss.IsCanSkill && fsm.boss.AngryCool<=0 ;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.CanSkillTwo;
    }
}
