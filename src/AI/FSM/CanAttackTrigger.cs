/*
 * Fires when the two FootPoint children are closer than 80% of AttackDistance (under 4 for a
 * distance of 5) and the enemy is able to attack.
 */
using UnityEngine;
namespace AI.FSM
{
    //可以攻击
    public class CanAttackTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            return Vector2.Distance((Vector2)fsm.targetTF.Find("FootPoint").position, (Vector2)fsm.transform.Find("FootPoint").position) < fsm.enemy.AttackDistance * 0.8 && fsm.enemy.IsCanAttack;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.CanAttack;
        }
    }
}
