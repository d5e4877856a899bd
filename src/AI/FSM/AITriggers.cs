/*
 * Defines the transition conditions for the enemy state machine. Each trigger's Init sets its
 * TriggerID, and HandleTrigger returns true when the transition should fire. All checks read the
 * BaseFSM's targetTF, its transform and enemy, and EntityStatus HP. SawTarget and SoLazy measure
 * between the "FootPoint" children of target and self; MissingTarget measures between the two
 * transforms themselves.
 */
using UnityEngine;

namespace AI.FSM
{
    public class SawTargetTrigger : FSMTrigger
    {


        public override void Init()
        {
            triggerID = TriggerID.SawTarget;
        }

        public override bool HandleTrigger(BaseFSM fsm)
        {
            // This guard must come before Find, which would otherwise be called on a missing
            // target.
            if (fsm.targetTF == null) return false;
            // Vector2.Distance ignores z, so only the 2D offset between the two foot points
            // counts.
            float dis = Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position);

            // Fires only for a living target inside a band. For example, with sightDistance 10 and
            // a minimum of 2, it fires for any distance above 2 up to 10, provided the enemy can
            // act and is not attacking.
            if (fsm.targetTF != null && !fsm.enemy.isAttacking && fsm.targetTF.GetComponent<EntityStatus>().HP > 0
                && fsm.enemy.IsCanAction && dis <= fsm.enemy.sightDistance && dis > fsm.enemy.GetMiniDistance())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public class SoLazyTrigger : FSMTrigger
    {


        public override void Init()
        {
            triggerID = TriggerID.SoLazy;
        }

        public override bool HandleTrigger(BaseFSM fsm)
        {
            // targetTF is used without a null check, so this trigger needs a target to be set.
            float dis = Vector2.Distance(fsm.targetTF.Find("FootPoint").position, fsm.transform.Find("FootPoint").position);
            float DisMiniLimit = fsm.enemy.GetMiniDistance();

            // Example: with a minimum of 2 this fires below 1.6. Between 1.6 and 2, neither this
            // nor SawTarget's lower bound fires, which gives a gap between the two.
            if (dis < DisMiniLimit * 0.8)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public class UnderAttackTrigger : FSMTrigger
    {
        
        public override void Init()
        {
            triggerID = TriggerID.UnderAttack;
        }

        public override bool HandleTrigger(BaseFSM fsm)
        {
            // Only a hit from the current target counts; aggression from any other transform is
            // ignored.
            if (fsm.enemy.Aggressor != null && fsm.enemy.Aggressor == fsm.targetTF)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public class MissingTargetTrigger : FSMTrigger
    {
        

        public override void Init()
        {
            triggerID = TriggerID.MissingTarget;
        }

        public override bool HandleTrigger(BaseFSM fsm)
        {
            // Compares transform positions, not foot points, against hatredDistance; it also needs
            // targetTF to be set.
            if (Vector2.Distance(fsm.targetTF.position, fsm.transform.position) > fsm.enemy.hatredDistance)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public class NotTetanicTrigger : FSMTrigger
    {

        
        public override void Init()
        {
            triggerID = TriggerID.NotTetanic;
        }

        public override bool HandleTrigger(BaseFSM fsm)
        {
            if (!fsm.enemy.IsTetanic)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public class NoHealthTrigger : FSMTrigger
    {
        
        public override void Init()
        {
            triggerID = TriggerID.NoHealth;
        }

        public override bool HandleTrigger(BaseFSM fsm)
        {
            // Reads the enemy's own EntityStatus; HP of exactly 0 already counts as no health.
            if (fsm.enemy.GetComponent<EntityStatus>().HP <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
