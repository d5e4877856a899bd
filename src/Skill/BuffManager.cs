/*
 * Tracks the buffs on one entity and rotates their icons on 效态显示器. AddBuff keys each buff by its
 * BuffID, adding 100 for non-Common continuous types. It starts the buff on this object's
 * transform and launches an OnTick coroutine that counts NowTime down once per second and ticks
 * Loop buffs. Update removes expired Common buffs and cycles the displayed icon while two or more
 * buffs are active. RemoveBuff stops a buff and sets NowTime to -1 so its coroutine exits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Skill
{
    public class BuffManager : MonoBehaviour
    {
        public Dictionary<int, BaseBuff> buffBase = new Dictionary<int, BaseBuff>();//存放施加到自身的效态
        [SerializeField]
        SpriteRenderer 效态显示器;//用于显示施加到自身的效态的贴图
        /// <summary>
        /// Keys in the order they were added; 当前显示效态下标 indexes into it, and -1 means no icon is
        /// shown.
        /// </summary>
        List<int> 个人效态列表 = new List<int>();
        int 当前显示效态下标 = -1;
        float 效态显示倒计时=0;//计时器
        float 效态显示切换间隔 = 2;//当同时显示两种以上效态时，每种效态的显示时间
        //buff字典中的键值含义：无后缀表示无限时间的buff，加100表示有限时间的buff
        /// <summary>
        /// 添加效态，
        /// 多次添加同一个效态,会刷新其持续时间
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="target"></param>
        /// <param name="num"></param>
        /// <param name="time"></param>
        public virtual void AddBuff( BaseBuff buff, Transform target = null, float num = 0, float time = 5)
        {
            // Example: BuffID 3 with Common gives key 3; with any other continuous type it gives
            // 103.
            int buffKey = buff.BuffContinuous == BuffContinuousType.Common ? buff.BuffID : buff.BuffID + 100;
            // On a repeat, only the stored instance's NowTime is reset; the buff passed in is not
            // started, and its num and time are not applied.
            if (buffBase.ContainsKey(buffKey) && buffBase[buffKey].BuffContinuous == buff.BuffContinuous)
            {
                //刷新
                buffBase[buffKey].NowTime = buffBase[buffKey].Time;
                return;
            }

            buffBase.Add(buffKey, buff);
            个人效态列表.Add(buffKey);
            // The first buff moves the index from -1 to 0, so its icon appears at once.
            if(个人效态列表.Count == 1)
            {
                切换效态显示();
            }
            buff.StartBuff(transform, time, num);
            // StartBuff must run first so NowTime already holds time. If time is 0, the loop is
            // skipped and NowTime becomes -1 immediately, and Update then removes a Common buff on
            // the next frame.
            StartCoroutine(OnTick(buff));
        }
        /// <summary>
        /// 轮播显示个人效态
        /// </summary>
        protected void 切换效态显示()
        {
            //切换显示的效态图标
            if(当前显示效态下标 < (个人效态列表.Count-1))
            {
                当前显示效态下标 += 1;
            }
            else
            {
                // Wraps around; with three keys, index 2 goes back to 0.
                当前显示效态下标 = 0;
            }
            if(个人效态列表.Count>0)
            {
                if (效态显示器 != null)
                {
                    // RemoveBuff drops a key from buffBase before taking it out of the list, so
                    // this check skips a key that is being removed.
                    if (buffBase.ContainsKey(个人效态列表[当前显示效态下标]))
                    {
                        效态显示器.sprite = buffBase[个人效态列表[当前显示效态下标]].pic;
                    }
                   
                }
            }
            else
            {
                当前显示效态下标 = -1;
                效态显示器.sprite = null;
            }
            
            
        }
        /// <summary>
        /// 实时记录个人效态的持续时间
        /// </summary>
        private void Update()
        {
            if (buffBase.Count > 0)
            {
                // Iterates over a copy because RemoveBuff changes buffBase, and changing a
                // Dictionary while enumerating its Keys throws InvalidOperationException.
                foreach (int key in new List<int>(buffBase.Keys))
                {
                    // Only Common buffs expire by time; other continuous types stay until
                    // RemoveBuff is called for them.
                    if (buffBase[key].NowTime <= 0 && buffBase[key].BuffContinuous == BuffContinuousType.Common)
                    {
                        RemoveBuff(key);
                    }
                }
                if(buffBase.Count > 1)//存在两种及以上效态时，开始轮转显示
                {
                    // The countdown starts at 0, so the icon rotates on the first frame with two
                    // buffs and then every 效态显示切换间隔 seconds.
                    效态显示倒计时 -= Time.deltaTime;
                    if (效态显示倒计时 <= 0)
                    {
                        切换效态显示();
                        效态显示倒计时 = 效态显示切换间隔;
                    }
                }
            }
        }

        private IEnumerator OnTick(BaseBuff buff)
        {
            // Example: NowTime 5 gives five waits and five decrements (4, 3, 2, 1, 0), so a Loop
            // buff ticks five times after its StartBuff tick.
            while (buff.NowTime > 0)
            {
                yield return new WaitForSeconds(1);
                // RemoveBuff sets NowTime to -1, so a buff taken off early ticks no more.
                if (buff.NowTime < 0) yield break;
                buff.NowTime -= 1;
                if (buff.BuffCalculate == BuffCalculateType.Loop)
                {
                    buff.TickBuff();
                }
            }
            // Marks the buff as finished so Update picks it up for removal.
            buff.NowTime = -1;
        }
        /// <summary>
        /// 通过传参，来移除指定效态
        /// </summary>
        /// <param name="buff"></param>
        public void RemoveBuff(BaseBuff buff)
        {
            // Uses the same key formula as AddBuff.
            int buffKey = buff.BuffContinuous == BuffContinuousType.Common ? buff.BuffID : buff.BuffID + 100;
            buff.StopBuff();
            buff.NowTime = -1;
            buffBase.Remove(buffKey);
            // Avoids indexing past the end of the list when the display index is out of range.
            if (当前显示效态下标 >= 个人效态列表.Count)//当前显示效态异常
            {
                个人效态列表.Remove(buffKey);
                return;
            }
            // The display moves on while the key is still in the list; because the key is already
            // out of buffBase, its sprite is not shown again.
            if (个人效态列表[当前显示效态下标] == buffKey)
            {
                切换效态显示();
            }
            个人效态列表.Remove(buffKey);
        }
        /// <summary>
        /// 通过传参，来移除指定效态
        /// </summary>
        /// <param name="buffKey"></param>
        public void RemoveBuff(int buffKey)
        {
            // The key may already be missing from buffBase; the list and display are still cleaned
            // up.
            if (buffBase.ContainsKey(buffKey))
            {
                buffBase[buffKey].StopBuff();
                buffBase[buffKey].NowTime = -1;
                buffBase.Remove(buffKey);
            }
            if(当前显示效态下标 >= 个人效态列表.Count)//当前显示效态异常
            {
                个人效态列表.Remove(buffKey);
                return;
            }
            if (个人效态列表[当前显示效态下标] == buffKey)
            {
                切换效态显示();
            }
            个人效态列表.Remove(buffKey);

        }

    }
}
