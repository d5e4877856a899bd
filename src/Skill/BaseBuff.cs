/*
 * The abstract base that every buff derives from, holding its inspector-visible data and its
 * countdown. StartBuff records the duration, resets NowTime to it, stores Num and remembers the
 * target. BuffManager then lowers NowTime once per second, calls TickBuff for Loop buffs, and
 * calls StopBuff when the buff is removed.
 */
using UnityEngine;

namespace Skill
{
    [System.Serializable]
    public abstract class BaseBuff : MonoBehaviour
    {
        [Tooltip("BuffID")]
        public int BuffID;
        [Tooltip("Buff名")]
        public string BuffName;
        [Tooltip("Buff类型")]
        public BuffType BuffType;
        [Tooltip("执行次数,单次||循环")]
        public BuffCalculateType BuffCalculate; //执行次数，单次 ||循环 
        [Tooltip("持续类型,秒 || 关")]
        public BuffContinuousType BuffContinuous;//持续类型  秒 ||关
        [Tooltip("数值")]
        public float Num;  // Buff的数值
        [Tooltip("预制体")]
        public GameObject Prefab;//Buff的预制体
        [Tooltip("图片")]
        public Sprite pic;

        [Tooltip("持续时间")]
        public float Time = 5;//持续时间，持续类型为秒类型时才有效
        [Tooltip("寿命")]
        public float NowTime = 1;//buff寿命,<0表示死亡
        [Tooltip("刷新间隔")]
        public float CallFrequency = 1;//刷新间隔
        /// <summary>
        /// Set only by StartBuff, and subclasses use it in TickBuff and StopBuff, so base.StartBuff
        /// must run before either of those.
        /// </summary>
        protected Transform target;
        public abstract void StopBuff();

        public abstract void TickBuff();

        public virtual void StartBuff(Transform target, float time = 5, float num = 0)
        {
            Time = time;
            // Starting the countdown at the full duration matches what BuffManager does when it
            // refreshes an existing buff.
            NowTime = Time;
            Num = num;
            this.target = target;
        }
    }
}
