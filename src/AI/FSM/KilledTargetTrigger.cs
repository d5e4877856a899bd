/*
 * Fires when the target's EntityStatus HP is zero or below, read from the target Transform that
 * BaseFSM located at start.
 */
namespace AI.FSM
{
    //目标对象死亡
    public class KilledTargetTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            //目标死亡
            return fsm.targetTF.GetComponent<EntityStatus>().HP <= 0;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.KilledTarget;
        }
    }
}
