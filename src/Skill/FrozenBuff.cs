/*
 * A one-shot buff that sets the target's IsFrozen on start and clears it on stop.
 */
using UnityEngine;

namespace Skill
{
    public class FrozenBuff : BaseBuff
    {


        public FrozenBuff(BuffContinuousType BCT = BuffContinuousType.Common) : base()
        {
            BuffID = 3;
            BuffName = "FrozenBuff";
            BuffContinuous = BCT;
        }

        public override void StartBuff(Transform target, float time = 5, float num = 0)
        {

            base.StartBuff(target, time, num);
            // Once means the TickBuff below is the only time IsFrozen is set.
            BuffCalculate = BuffCalculateType.Once;

            TickBuff();
        }

        public override void StopBuff()
        {
            // Clears the flag unconditionally when this buff stops.
            target.GetComponent<EntityStatus>().IsFrozen = false;
            Destroy(Prefab);
        }

        public override void TickBuff()
        {
            target.GetComponent<EntityStatus>().IsFrozen = true;
        }
    }
}
