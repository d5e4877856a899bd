/// <summary>
/// Skill-two state. Each action tick sets the "skilltwo" animator flag and isAttacking, with no
/// cooldown check here.
/// </summary>
public class SkillTwoState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.SkillTwo;
    }

    public override void ActionState(BossFSMBase fsm)
    {
        base.ActionState(fsm);
        fsm.boss.thisAnim.SetBool("skilltwo", true);
        fsm.boss.isAttacking = true;
    }
}
