/*
 * Fires when the FootPoint distance is at most 80% of SkillOneDistance, within hatredDistance, and
 * skills are usable; with SkillOneDistance 10 and hatredDistance 6, the limit is 6.
 */
using UnityEngine;
namespace AI.FSM
{
    //可以释放技能一
    public class CanSkillOneTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            float distance = Vector2.Distance((Vector2)fsm.targetTF.Find("FootPoint").position, (Vector2)fsm.transform.Find("FootPoint").position);
            return distance <= fsm.enemy.SkillOneDistance * 0.8 && distance <= fsm.enemy.hatredDistance && fsm.enemy.IsCanSkill;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.CanSkillOne;
        }
    }
}
