/*
 * Fires when the FootPoint gap is below 80% of SkillFourDistance and skills are usable; unlike the
 * skill one and two triggers, hatredDistance is not checked.
 */
using UnityEngine;
namespace AI.FSM
{
    //可以释放技能四
    public class CanSkillFourTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            return Vector2.Distance((Vector2)fsm.targetTF.Find("FootPoint").position, (Vector2)fsm.transform.Find("FootPoint").position) < fsm.enemy.SkillFourDistance * 0.8 && fsm.enemy.IsCanSkill;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.CanSkillFour;
        }
    }
}
