/// <summary>
/// Rage state. On entry it makes the boss invincible and sets the "isangry" and "skillthr" flags,
/// isAttacking and isAngry. BossData.SkillThr ends the invincibility.
/// </summary>
public class SkillThrState : BossFSMState
{
    public override void Init()
    {
        stateID = BossStateID.SkillThr;
    }

    public override void EnterState(BossFSMBase fsm)
    {
        base.EnterState(fsm);
        fsm.boss.IsInvincible = true;
        fsm.boss.thisAnim.SetBool("isangry", true);
        fsm.boss.thisAnim.SetBool("skillthr", true);
        fsm.boss.isAttacking = true;
        fsm.boss.isAngry = true;
    }
}
