/// <summary>
/// 是否死亡
/// </summary>
public class NoHealthBossTrigger : BossFSMTrigger
{
    public override bool HandleTrigger(BossFSMBase fsm)
    {
        // Reads the boss's own HP through GetComponent; an HP of exactly 0 counts as dead.
        return fsm.boss.GetComponent<EntityStatus>().HP<=0;
    }

    public override void  Init()
    {
        
        triggerID = BossTriggerID.NoHealth;
    }
}
