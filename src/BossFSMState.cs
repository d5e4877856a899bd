using System;
using System.Collections.Generic;

/// <summary>
/// Boss状态父类: holds the state's trigger-to-state map and its trigger objects.
/// </summary>
public abstract class BossFSMState
{
    public BossStateID stateID { get; protected set; }
    /// <summary>
    /// 条件与目标状态的映射表
    /// </summary>
    private Dictionary<BossTriggerID, BossStateID> map = new Dictionary<BossTriggerID, BossStateID>();
    /// <summary>
    /// 条件对象，按添加顺序检测
    /// </summary>
    private List<BossFSMTrigger> triggers = new List<BossFSMTrigger>();

    public BossFSMState()
    {
        // Init runs inside the base constructor, before any derived constructor body.
        Init();
    }
    /// <summary>
    /// 初始化，子类在此设置stateID
    /// </summary>
    public abstract void Init();

    /// <summary>
    /// Maps a trigger to the state it leads to and creates the trigger object from its name:
    /// BossTriggerID X becomes an instance of XBossTrigger.
    /// </summary>
    public void AddMap(BossTriggerID triggerID, BossStateID stateID)
    {
        map.Add(triggerID, stateID);
        BossFSMTrigger trigger = Activator.CreateInstance(Type.GetType(triggerID + "BossTrigger")) as BossFSMTrigger;
        triggers.Add(trigger);
    }

    /// <summary>
    /// Tests the triggers in the order they were added; the first that fires switches the machine
    /// to its mapped state, and the rest are not tested.
    /// </summary>
    public void Reason(BossFSMBase fsm)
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

    /// <summary>
    /// 进入状态
    /// </summary>
    public virtual void EnterState(BossFSMBase fsm)
    {
    }
    /// <summary>
    /// 离开状态
    /// </summary>
    public virtual void ExitState(BossFSMBase fsm)
    {
    }
    /// <summary>
    /// 状态中的行为
    /// </summary>
    public virtual void ActionState(BossFSMBase fsm)
    {
    }
}
