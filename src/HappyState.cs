/// <summary>
/// Happy state. After the base enter and exit handling, it sets the "happy" animator flag on entry
/// and clears it on exit.
/// </summary>
public class HappyState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.Happy;
    }

    public override void EnterState(BossFSMBase fsm)
    {
        base.EnterState(fsm);
        fsm.boss.thisAnim.SetBool("happy", true);
    }
    public override void ExitState(BossFSMBase fsm)
    {
        base.ExitState(fsm);
        fsm.boss.thisAnim.SetBool("happy", false);
    }
}
