/// <summary>
/// Dead state. On entry it sets the "dead" animator flag, and nothing here clears it.
/// </summary>
public class DeadState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.Dead;
    }
    public override void EnterState(BossFSMBase fsm)
    {
        fsm.boss.thisAnim.SetBool("dead", true);
    }
}
