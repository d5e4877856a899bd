/*
 * Fires when the target is within 80% of SkillThrDistance, skills are usable, the enemy's own
 * EntityStatus HP is at or below AngryHp, and the enemy is not yet angry.
 */
using UnityEngine;
namespace AI.FSM
{
    //可以释放技能三
    public class CanSkillThrTrigger : FSMTrigger
    {
        public override bool HandleTrigger(BaseFSM fsm)
        {
            return Vector2.Distance((Vector2)fsm.targetTF.Find("FootPoint").position, (Vector2)fsm.transform.Find("FootPoint").position) < fsm.enemy.SkillThrDistance*0.8 && fsm.enemy.IsCanSkill &&fsm.enemy.GetComponent<EntityStatus>().HP<=fsm.enemy.AngryHp&&!fsm.enemy.isAngry;
        }

        public override void Init()
        {
            this.triggerID = TriggerID.CanSkillThr;
        }
    }
}
