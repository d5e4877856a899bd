/*
 * Pursuit state. Each action tick sets the "pursuit" flag, points boss.target at the FSM's target,
 * clears isEndAttack and calls MoveToTarget with a zero position. Exit calls MoveToTarget with
 * zeros and clears the flag.
 */
using UnityEngine;

/// <summary>
/// 追踪状态
/// </summary>
public class PursuitState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.Pursuit;

    }
    public override void ActionState(BossFSMBase fsm)
    {
        base.ActionState(fsm);
        fsm.boss.thisAnim.SetBool("pursuit", true);
        fsm.boss.target = fsm.targetTF;
        fsm.boss.isEndAttack = false;
        // ChaseAtPlayer treats a zero position as following the computed A* path.
        fsm.MoveToTarget(Vector3.zero, 1f, 0, 0.5f);
    }

    public override void ExitState(BossFSMBase fsm)
    {
        base.ExitState(fsm);
        fsm.MoveToTarget(fsm.targetTF.position, 0, 0, 0.5f);
        fsm.boss.thisAnim.SetBool("pursuit", false);
    }

}
