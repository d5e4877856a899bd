using System.Collections.Generic;
using UnityEngine;
namespace AI.Perception
{
    //感知器，测试每个触发器是否被自己感知到
    public abstract class AbstractSensor : MonoBehaviour
    {
        //感知器是否被移除
        public bool isRemove = false;

        /// <summary>
        /// The triggers perceived in the last test round; emptied at the start of each round.
        /// </summary>
        [HideInInspector]
        public List<AbstractTrigger> perceivedTriggers = new List<AbstractTrigger>();

        //初始化
        public abstract void Init();

        protected void Start()
        {
            // Init runs before registering, as in AbstractTrigger.
            Init();
            SensorTriggerSystem.instance.AddSensor(this);
        }

        //销毁时调用
        public void OnDestroy()
        {
            // Only flags the sensor; the system drops it on its next Update.
            isRemove = true;
        }

        /// <summary>
        /// Called by SensorTriggerSystem each frame: keeps every trigger that TestTrigger accepts.
        /// </summary>
        public void OnTestTrigger(List<AbstractTrigger> triggers)
        {
            perceivedTriggers.Clear();
            for (int i = 0; i < triggers.Count; i++)
            {
                if (TestTrigger(triggers[i]))
                {
                    perceivedTriggers.Add(triggers[i]);
                }
            }
        }

        /// <summary>
        /// True when this sensor perceives the trigger.
        /// </summary>
        protected abstract bool TestTrigger(AbstractTrigger trigger);
    }
}
