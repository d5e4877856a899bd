/*
 * Represents a sound signal that registers with the perception system, starts disabled unless
 * awakePlay is set, and disables itself lifeTime seconds after each enable.
 */
using System.Collections;
using UnityEngine;

namespace AI.Perception
{
    //声音触发器
    public class SoundTrigger : AbstractTrigger
    {
        //传播范围
        public float caseDistance = 5;
        //生存期限
        public float lifeTime = 3;
        //是否被唤醒
        public bool awakePlay = false;

        public new void Start()
        {
            base.Start();
            Init();
        }
        
        //激活器物体时调用
        public void OnEnable()
        {
            // Each enable starts another countdown, and disabling the component does not stop
            // countdowns that are already running.
            StartCoroutine(TimeDown());
        }

        IEnumerator TimeDown()
        {
            yield return new WaitForSeconds(lifeTime);
            this.enabled = false;
        }

        //初始化
        public override void Init()
        {
            triggerType = TriggerType.Sound;
            this.enabled = awakePlay;
        }
    }
}
