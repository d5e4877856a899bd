/*
 * Defines signal sources for perception: on Start each trigger runs Init and registers itself with
 * SensorTriggerSystem, and destroying it only sets isRemove. SightTrigger falls back to its own
 * transform when no receive position is assigned.
 */
using UnityEngine;
namespace AI.Perception
{
    //可发射的信号，有自己的触发类型
    public abstract class AbstractTrigger : MonoBehaviour
    {
        //触发器是否被移除
        public bool isRemove = false;
        //触发器类型
        public TriggerType triggerType;

        //初始化
        public abstract void Init();

        protected void Start()
        {
            Init();
            SensorTriggerSystem.instance.AddTrigger(this);

        }
        //销毁时调用
        public void OnDestroy()
        {
            isRemove = true;
        }
    }

    public class SightTrigger : AbstractTrigger
    {
        //脸的位置
        public Transform recievePos;

        //初始化对象
        public override void Init()
        {
            if (recievePos == null)
            {
                recievePos = this.transform;
            }
            triggerType = TriggerType.Sight;
        }

    }
}
