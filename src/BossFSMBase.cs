/*
 * Runs a boss's finite state machine. Start builds one BossFSMState per configuration section,
 * enters the default state and finds the Player. Each frame, Update mirrors the current state ID
 * into 当前状态, lets the state check its transitions through Reason, then runs ActionState. States
 * switch through ChangeActiveState, which exits the old state before entering the new one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BossFSMBase : MonoBehaviour
{
    public BossStateID 当前状态;
    private List<BossFSMState> states;

    [Tooltip ("当前状态及实用的配置文件")]
    public string fileName = "Boss_AI_01";

    [Tooltip ("默认状态编号")]
    public BossStateID defaultStateID;
    private BossFSMState defaultState;
    private BossFSMState currentState;

    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public EntityState entityState;
    [Tooltip ("目标标签")]
    public string[] targetTags = new string[] { "Player" };
    [Tooltip ("视野距离")]
    public float sightDistance = 10f;
    [Tooltip ("跑动速度")]
    public float runSpeed = 5f;
    [HideInInspector]
    public Transform targetTF;
    public BossData boss;
    // Start is called before the first frame update
    void Start()
    {
        boss = GetComponent<BossData>();
        // ConfigFSM must run before InitDefaultState, which searches the states list that
        // ConfigFSM fills.
        ConfigFSM();
        InitDefaultState();
        SearchTarget();
    }

    // Update is called once per frame
    void Update()
    {
        当前状态 = currentState.stateID;
        currentState.Reason(this);
        currentState.ActionState(this);
    }
    void InitDefaultState() {
        defaultState = states.Find(s => s.stateID == defaultStateID);
        currentState = defaultState;
        currentState.EnterState(this);
    }
    void ConfigFSM() {
        states = new List<BossFSMState>();
        //拿到了一个大Dictionary;
        //拿到一个Dictionary<BossName<String>, Dictionary<BossEvent<string>,transition<String>>;
        var bigMap = BossAIConfigurationReaderFactory.GetMap(fileName);
        foreach (var item in bigMap) {
            // The section name plus "State" must name a BossFSMState subclass that Type.GetType
            // can find, so section "Walk" creates a WalkState.
            var state = Activator.CreateInstance(Type.GetType(item.Key + "State")) as BossFSMState;
            states.Add(state);
            // Keys must be BossTriggerID names and values BossStateID names; Enum.Parse throws on
            // anything else.
            foreach (var trans in item.Value) {
                //不同的trans对应不同的状态;
                //创建触发条件;
                BossTriggerID triggerID = (BossTriggerID)Enum.Parse(typeof(BossTriggerID), trans.Key);
                //创建状态转换;
                BossStateID stateID = (BossStateID)Enum.Parse(typeof(BossStateID), trans.Value);

                //对于每个状态，里面包括许多转换;
                //每个转换，是一个触发条件和状态的配对;
                state.AddMap(triggerID, stateID);
            }
        }
    }
    public void InitComponent() {
        anim = GetComponent<Animator>();
    }
    void SearchTarget() {
        targetTF = GameObject.FindWithTag("Player").transform;
    }
    public void MoveToTarget(Vector3 position, float isMove = 0f,float moveSpeed = 0f,float stopDistance = 0.5f) {
        boss.ChaseAtPlayer(position, stopDistance,isMove,moveSpeed);
    }
    public void ChangeActiveState(BossStateID stateID) {
        currentState.ExitState(this);
        // An ID whose integer value is 0 maps back to defaultState; other IDs are looked up among
        // the configured states.
        currentState = ((int)stateID == 0) ? defaultState : states.Find(s => s.stateID == stateID);
        currentState.EnterState(this);
    }
}
