/// <summary>
/// 狼狗追踪（存疑）
/// </summary>
public class AngryPursuitState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.AngryPursuit;

    }
    /// <summary>
    /// On each action tick, sets the "skillone" animator flag and calls MoveToTarget toward the
    /// target's current position.
    /// </summary>
    public override void ActionState(BossFSMBase fsm)
    {
        base.ActionState(fsm);
        fsm.boss.thisAnim.SetBool("skillone", true);
        fsm.MoveToTarget(fsm.targetTF.position, 1f, 3, 0);
    }

    /// <summary>
    /// On exit, calls MoveToTarget with zeros and clears the "skillone" flag that every action tick
    /// set.
    /// </summary>
    public override void ExitState(BossFSMBase fsm)
    {
        base.ExitState(fsm);
        fsm.MoveToTarget(fsm.targetTF.position, 0, 0, 0.5f);
        fsm.boss.thisAnim.SetBool("skillone", false);
    }

}
