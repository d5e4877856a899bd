using System;
using System.Collections.Generic;

namespace AI.FSM
{
    /// <summary>
    /// 状态父类: holds the state's trigger-to-state map and its trigger objects.
    /// </summary>
    public abstract class FSMState
    {
        public StateID stateID { get; protected set; }
        //条件与目标状态的映射表
        private Dictionary<TriggerID, StateID> map = new Dictionary<TriggerID, StateID>();
        //条件对象，按添加顺序检测
        private List<FSMTrigger> triggers = new List<FSMTrigger>();

        public FSMState()
        {
            // Init runs inside the base constructor, before any derived constructor body.
            Init();
        }
        //初始化，子类在此设置stateID
        public abstract void Init();

        /// <summary>
        /// Maps a trigger to the state it leads to and creates the trigger object from its
        /// name: TriggerID X becomes an instance of AI.FSM.XTrigger.
        /// </summary>
        public void AddMap(TriggerID triggerID, StateID stateID)
        {
            map.Add(triggerID, stateID);
            FSMTrigger trigger = Activator.CreateInstance(Type.GetType("AI.FSM." + triggerID + "Trigger")) as FSMTrigger;
            triggers.Add(trigger);
        }

        /// <summary>
        /// Tests the triggers in the order they were added; the first that fires switches the
        /// machine to its mapped state, and the rest are not tested.
        /// </summary>
        public void Reason(BaseFSM fsm)
        {
            for (int i = 0; i < triggers.Count; i++)
            {
                if (triggers[i].HandleTrigger(fsm))
                {
                    fsm.ChangeActiveState(map[triggers[i].triggerID]);
                    return;
                }
            }
        }

        //进入状态
        public virtual void EnterState(BaseFSM fsm)
        {
        }
        //离开状态
        public virtual void ExitState(BaseFSM fsm)
        {
        }
        //状态中的行为
        public virtual void ActionState(BaseFSM fsm)
        {
        }
    }
}
