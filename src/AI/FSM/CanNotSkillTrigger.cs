/*
 * Fires when the enemy cannot use skills or the FootPoint distance, measured in the XY plane,
 * exceeds hatredDistance; at exactly hatredDistance it stays false.
 */
using UnityEngine;
namespace AI.FSM
{
    //不能释放技能
    public class CanNotSkillTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            float distance = Vector2.Distance((Vector2)fsm.targetTF.Find("FootPoint").position, (Vector2)fsm.transform.Find("FootPoint").position);
            return !fsm.enemy.IsCanSkill || distance > fsm.enemy.hatredDistance;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.CanNotSkill;
        }
    }
}
