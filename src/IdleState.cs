/// <summary>
/// Idle state. After the base handling, it sets the "idle" animator flag on entry and clears it on
/// exit.
/// </summary>
public class IdleState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.Idle;
    }

    public override void EnterState(BossFSMBase fsm)
    {
        base.EnterState(fsm);
        fsm.boss.thisAnim.SetBool("idle", true);
    }
    public override void ExitState(BossFSMBase fsm)
    {
        base.ExitState(fsm);
        fsm.boss.thisAnim.SetBool("idle", false);
    }
}
