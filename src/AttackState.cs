/// <summary>
/// Attack state. On each action tick where IsCanAttack holds, it sets the "attack" animator flag
/// and isAttacking; BossData.StopAttack clears both.
/// </summary>
public class AttackState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.Attack;
    }

    public override void ActionState(BossFSMBase fsm)
    {
        base.ActionState(fsm);
        if (fsm.boss.IsCanAttack)
        {
            fsm.boss.thisAnim.SetBool("attack", true);
            fsm.boss.isAttacking = true;
        }
    }
}
