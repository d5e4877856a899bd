/*
 * A one-shot buff that sets the target's IsLightning on start and clears it on stop. It also shows
 * a "Lightning" effect under the target's "Buffs" child.
 */
using UnityEngine;

namespace Skill
{
    public class LightningBuff : BaseBuff
    {


        public LightningBuff(BuffContinuousType BCT = BuffContinuousType.Common) : base()
        {
            BuffID = 4;
            BuffName = "LightningBuff";
            BuffContinuous = BCT;
        }

        public override void StartBuff(Transform target, float time = 5, float num = 0)
        {

            base.StartBuff(target, time, num);
            // Once stops OnTick from calling TickBuff again.
            BuffCalculate = BuffCalculateType.Once;
            Prefab = Instantiate(ResourceManager.Load<GameObject>("Lightning"));
            Transform fxTf = Prefab.transform;
            // The target needs a "Buffs" child for the effect to hang on.
            fxTf.parent = target.Find("Buffs");
            // Snaps the effect onto its new parent's position.
            fxTf.position = fxTf.parent.position;
            TickBuff();
        }

        public override void StopBuff()
        {
            target.GetComponent<EntityStatus>().IsLightning = false;
            // Removes the effect instance created in StartBuff.
            Destroy(Prefab);
        }

        public override void TickBuff()
        {
            target.GetComponent<EntityStatus>().IsLightning = true;


        }
    }
}
