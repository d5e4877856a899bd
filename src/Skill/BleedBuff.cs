/*
 * A repeating buff that drains 5% of the target's HP, as it was when started, on start and on
 * every tick, with a floor of 1 per tick.
 */
using UnityEngine;

namespace Skill
{
    public class BleedBuff : BaseBuff
    {

        private float num = 10f;

        public BleedBuff(BuffContinuousType BCT = BuffContinuousType.Common) : base()
        {
            BuffID = 7;
            BuffName = "BleedBuff";
            BuffContinuous = BCT;
        }

        public override void StartBuff(Transform target, float time = 5, float num = 0)
        {
            base.StartBuff(target, time, num);
            // Example: HP 150 gives 7.5, so each tick removes 7; HP 10 gives 0.5, which is raised
            // to 1. The amount is fixed here and is not recalculated as HP falls.
            this.num = target.GetComponent<EntityStatus>().HP * 0.05f;
            if (this.num < 1) { this.num = 1; }
            BuffCalculate = BuffCalculateType.Loop;

            // This first tick happens immediately; BuffManager's once-per-second ticks follow.
            TickBuff();
        }

        public override void StopBuff()
        {
            // Clears the sprite on the target's "Buffs" SpriteRenderer, so that child must carry
            // one.
            target.Find("Buffs").GetComponent<SpriteRenderer>().sprite = null;
            Destroy(Prefab);
        }

        public override void TickBuff()
        {
            target.GetComponent<EntityStatus>().HP -= (int)num;
        }
    }
}
