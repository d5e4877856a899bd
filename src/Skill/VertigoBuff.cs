/*
 * A stun buff that sets the target's IsVertigo directly in StartBuff, shows a "Vertigo" effect
 * under the "Buffs" child, and on stop clears the flag, the "Buffs" sprite and the effect.
 * TickBuff is empty, so ticks never change anything.
 */
using UnityEngine;

namespace Skill
{
    public class VertigoBuff : BaseBuff
    {
        public VertigoBuff(BuffContinuousType BCT = BuffContinuousType.Common) : base()
        {
            BuffID = 6;
            BuffName = "VertigoBuff";
            BuffContinuous = BCT;
        }

        /// <summary>
        /// Defaults time to 0, but BuffManager always passes its own time argument.
        /// </summary>
        public override void StartBuff(Transform target, float time = 0, float num = 0)
        {

            base.StartBuff(target, time, num);
            BuffCalculate = BuffCalculateType.Once;
            Prefab = Instantiate(ResourceManager.Load<GameObject>("Vertigo"));
            Transform fxTf = Prefab.transform;
            fxTf.parent = target.Find("Buffs");
            fxTf.position = fxTf.parent.position;
            // Set here rather than in TickBuff, whose body is empty.
            target.GetComponent<EntityStatus>().IsVertigo = true;
        }

        public override void StopBuff()
        {
            target.GetComponent<EntityStatus>().IsVertigo = false;
            // The target's "Buffs" child must carry a SpriteRenderer.
            target.Find("Buffs").GetComponent<SpriteRenderer>().sprite = null;
            Destroy(Prefab);
        }

        public override void TickBuff()
        {
        }
    }
}
