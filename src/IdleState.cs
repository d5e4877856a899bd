public class IdleState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.Idle;
    }

    public override void EnterState(BossFSMBase fsm)
    {
        // Entry runs the base action handler, not the base entry handler, and the idle flag is
        // never set here, only cleared on exit.
        base.ActionState(fsm);
    }
    public override void ExitState(BossFSMBase fsm)
    {
        base.ExitState(fsm);
        fsm.boss.thisAnim.SetBool("idle", false);
    }
}
