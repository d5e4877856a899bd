/*
 * Fires when the FootPoint distance is strictly below 80% of SkillTwoDistance, no farther than
 * hatredDistance, and skills are usable; a SkillTwoDistance of 5 gives a limit just under 4.
 */
using UnityEngine;
namespace AI.FSM
{
    //可以释放技能二
    public class CanSkillTwoTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            float distance = Vector2.Distance((Vector2)fsm.targetTF.Find("FootPoint").position, (Vector2)fsm.transform.Find("FootPoint").position);
            return distance < fsm.enemy.SkillTwoDistance*0.8 && distance <= fsm.enemy.hatredDistance && fsm.enemy.IsCanSkill;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.CanSkillTwo;
        }
    }
}
