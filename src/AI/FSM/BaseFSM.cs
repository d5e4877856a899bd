/*
 * Drives one enemy's finite state machine: on Start it builds a state object per config section,
 * wires that section's trigger-to-state entries into it, enters the default state and locates the
 * player. Each physics step, unless the enemy is dead, the current state first checks its
 * transitions through Reason and then runs ActionState. Transitions go through ChangeActiveState,
 * which exits the old state before entering the new one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace AI.FSM
{
    public class BaseFSM : MonoBehaviour
    {
        //配置所需的变量
        [Tooltip("当前状态及实用的配置文件")]
        public string fileName = "_AI_01";
        [Tooltip("目标标签")]
        public string[] targetTags = new string[] { "Player" };
        [Tooltip("视野距离")]
        public float sightDistance = 10f;
        [Tooltip("跑动速度")]
        public float runSpeed = 5f;

        /// <summary>
        /// Mirrors currentState's ID every physics step, so the active state is visible in the
        /// Inspector.
        /// </summary>
        public StateID 当前状态;


        //保存对应状态的类
        private List<FSMState> states;
        //默认状态
        [Tooltip("默认状态编号")]
        public StateID defaultStateID;
        private FSMState defaultState;
        //当前状态
        private FSMState currentState;
        //缓存组件
        [HideInInspector]
        public Animator anim;
        [HideInInspector]
        public EntityState entityState;

        //目标的Transform组件
        [HideInInspector]
        public Transform targetTF;
        public Enemy enemy;
        //初始化变量
        private void Start()
        {
            enemy = GetComponent<Enemy>();
            // ConfigFSM must run before InitDefaultState, which searches the states list that
            // ConfigFSM fills.
            ConfigFSM();
            InitDefaultState();
            SearchTarget();
        }
        //状态切换
        private void FixedUpdate()
        {
            if (enemy.IsDead()) return;
            当前状态 = currentState.stateID;
            //开始转移判定
            currentState.Reason(this);
            currentState.ActionState(this);
        }

        //初始化默认状态
        private void InitDefaultState()
        {
            defaultState = states.Find(s => s.stateID == defaultStateID);
            currentState = defaultState;
            currentState.EnterState(this);
        }

        private void ConfigFSM()
        {
            //初始化状态的集合
            states = new List<FSMState>();
            var configMap = AIConfigurationReaderFactory.GetMap(fileName);
            foreach (var state in configMap)
            {
                // Builds the class name from the section key, so a section "Idle" creates an
                // AI.FSM.IdleState instance through reflection.
                FSMState fsmState = Activator.CreateInstance(Type.GetType("AI.FSM." + state.Key + "State")) as FSMState;
                states.Add(fsmState);
                foreach (var map in state.Value)
                {
                    // Both sides are parsed by enum name, so a line "CanAttack>Attack" maps
                    // TriggerID.CanAttack to StateID.Attack; an unknown name makes Enum.Parse
                    // throw.
                    TriggerID triggerID = (TriggerID)Enum.Parse(typeof(TriggerID), map.Key);
                    StateID stateID = (StateID)Enum.Parse(typeof(StateID), map.Value);
                    fsmState.AddMap(triggerID, stateID);
                }
            }
        }

        //初始化组件
        public void InitComponent()
        {
            anim = GetComponent<Animator>();
        }

        //搜索目标
        private void SearchTarget()
        {
            targetTF = GameObject.FindWithTag("Player").transform;
        }

        //操控行走
        public void MoveToTarget(Vector3 position, float isMove = 0, float moveSpeed = 0, float stopDistance = 0.5F)
        {
            enemy.ChaseAtPlayer(position, stopDistance, isMove, moveSpeed);
        }
        //切换状态
        public void ChangeActiveState(StateID stateID)
        {
            currentState.ExitState(this);

            // A stateID of zero selects the default state instead of searching the list.
            currentState = (stateID == 0) ? defaultState : states.Find(s => s.stateID == stateID);
            currentState.EnterState(this);

        }
    }
}
