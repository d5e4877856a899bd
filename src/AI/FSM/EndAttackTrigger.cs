/*
 * Reports the enemy's isEndAttack flag directly, with no distance or cooldown checks of its own.
 */
namespace AI.FSM
{
    public class EndAttackTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            return fsm.enemy.isEndAttack; 
        }

        public override void Init()
        {
            this.triggerID = TriggerID.EndAttack;
        }
    }
}
