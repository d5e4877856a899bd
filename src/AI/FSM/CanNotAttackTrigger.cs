/*
 * Fires when the enemy cannot attack or the FootPoint gap exceeds the full AttackDistance; with
 * the 80% entry margin in CanAttackTrigger, a band remains where neither trigger fires.
 */
using UnityEngine;
namespace AI.FSM
{
    //不能攻击
    public class CanNotAttackTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {

            float distance = Vector2.Distance((Vector2)fsm.targetTF.Find("FootPoint").position, (Vector2)fsm.transform.Find("FootPoint").position);
            return !fsm.enemy.IsCanAttack || distance > fsm.enemy.AttackDistance;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.CanNotAttack;
        }
    }
}
