/*
 * Defines the animation and behaviour states of an enemy's finite-state machine, all working on
 * the BaseFSM passed in and its enemy. Every state's Init stamps its own StateID. Most states only
 * raise an animator bool on the enemy when entered and lower it when left. Pursuit instead
 * re-applies its setup and movement in ActionState. Attack and the two skill states set
 * enemy.isAttacking, which SawTargetTrigger checks before allowing a new chase.
 */
using UnityEngine;

namespace AI.FSM
{
    public class IdleState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.Idle;
        }

        public override void EnterState(BaseFSM fsm)
        {
            base.EnterState(fsm);
            fsm.enemy.animator.SetBool("idle", true);
        }

        public override void ExitState(BaseFSM fsm)
        {
            base.ExitState(fsm);
            fsm.enemy.animator.SetBool("idle", false);
            
        }
    }

    public class DeadState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.Dead;
        }

        public override void EnterState(BaseFSM fsm)
        {
            // The "dead" flag is set without calling base.EnterState, and nothing in this class
            // lowers it again.
            fsm.enemy.animator.SetBool("dead", true);
        }
    }

    public class HappyState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.Happy;
        }

        public override void EnterState(BaseFSM fsm)
        {
            base.EnterState(fsm);
            fsm.enemy.animator.SetBool("happy", true);
        }

        public override void ExitState(BaseFSM fsm)
        {
            base.ExitState(fsm);
            fsm.enemy.animator.SetBool("happy", false);
        }
    }
    public class PursuitState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.Pursuit;
        }

        public override void ActionState(BaseFSM fsm)
        {
            base.ActionState(fsm);
            // The flag, target and isEndAttack are re-assigned on every ActionState call, not just
            // once on entry.
            fsm.enemy.animator.SetBool("pursuit", true);
            fsm.enemy.target = fsm.targetTF;
            fsm.enemy.isEndAttack = false;
            // Called with Vector3.zero as the position and 1 as the second argument; ExitState
            // calls it again with the target's real position and 0.
            fsm.MoveToTarget(Vector3.zero, 1, 0, 0.5f);
        }

        public override void ExitState(BaseFSM fsm)
        {
            base.ExitState(fsm);
            // Movement is set before the pursuit flag is dropped, using targetTF, which must still
            // be set when the state is left.
            fsm.MoveToTarget(fsm.targetTF.position, 0, 0, 0.5f);
            fsm.enemy.animator.SetBool("pursuit", false);
        }
    }
    public class AttackState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.Attack;
        }

        public override void ActionState(BaseFSM fsm)
        {
            base.ActionState(fsm);
            //普通攻击
            fsm.enemy.animator.SetBool("attack", true);
            // While isAttacking is true, SawTargetTrigger returns false, so the chase cannot
            // restart mid-attack; this class has no ExitState to clear it or the "attack" flag.
            fsm.enemy.isAttacking = true;
        }
        
        
    }

    public class TetanicState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.Tetanic;
        }

        public override void EnterState(BaseFSM fsm)
        {
            base.EnterState(fsm);
            // Sets the enemy's stiffened condition; NotTetanicTrigger reads enemy.IsTetanic to
            // decide when to leave.
            fsm.enemy.BeTetanic();
        }
    }

    public class SkillOneState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.SkillOne;
        }

        public override void EnterState(BaseFSM fsm)
        {
            base.EnterState(fsm);
            // isAttacking is set before SkillOne runs, so SawTargetTrigger is already blocked
            // while the skill starts.
            fsm.enemy.isAttacking = true;

            fsm.enemy.SkillOne();
        }
    }

    public class SkillTwoState : FSMState
    {
        public override void Init()
        {
            stateID = StateID.SkillTwo;
        }

        public override void EnterState(BaseFSM fsm)
        {
            base.EnterState(fsm);
            fsm.enemy.isAttacking = true;
            fsm.enemy.SkillTwo();
        }
    }
}
