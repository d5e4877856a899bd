/// <summary>
/// Skill-one state. Each action tick sets the "skillone" animator flag and isAttacking, with no
/// cooldown check here.
/// </summary>
public class SkillOneState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.SkillOne;
    }

    public override void ActionState(BossFSMBase fsm)
    {
        base.ActionState(fsm);
        fsm.boss.thisAnim.SetBool("skillone", true);
        fsm.boss.isAttacking = true;
    }
}
