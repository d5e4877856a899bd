/// <summary>
/// Skill-four state. Each action tick sets the "skillfour" animator flag and isAttacking, with no
/// cooldown check of its own.
/// </summary>
public class SkillFourState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.SkillFour;
    }

    public override void ActionState(BossFSMBase fsm)
    {
        base.ActionState(fsm);
        fsm.boss.thisAnim.SetBool("skillfour", true);
        fsm.boss.isAttacking = true;
    }
}
