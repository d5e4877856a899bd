/*
 * A repeating buff that deals 10 fire damage through EntityStatus.OnDamage on start and on every
 * tick, until removed.
 */
using UnityEngine;

namespace Skill
{
    public class BurnBuff : BaseBuff
    {

        private float num = 10f;

        public BurnBuff(BuffContinuousType BCT = BuffContinuousType.Common) : base()
        {
            BuffID = 2;
            BuffName = "BurnBuff";
            BuffContinuous = BCT;
        }

        public override void StartBuff(Transform target, float time = 5, float num = 0)
        {

            // The damage comes from the private field num (10), not from the num argument, which
            // the base class stores in Num.
            base.StartBuff(target, time, num);
            BuffCalculate = BuffCalculateType.Loop;

            TickBuff();
        }

        public override void StopBuff()
        {
            Destroy(Prefab);
        }

        public override void TickBuff()
        {
            // Goes through OnDamage rather than changing HP directly as BleedBuff does.
            target.GetComponent<EntityStatus>().OnDamage((int)num, null, "Fire", 1);
        }
    }
}
