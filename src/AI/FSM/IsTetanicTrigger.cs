/*
 * Passes the enemy's IsTetanic value straight through as the transition condition, with no other
 * checks.
 */
namespace AI.FSM
{
    public class IsTetanicTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            return fsm.enemy.IsTetanic;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.IsTetanic;
        }
    }
}
