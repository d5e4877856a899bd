/*
 * A buff meant to slow its target: on start it lowers EntityStatus.runSpeed and shows a "Retard"
 * effect under the "Buffs" child. On stop it restores the speed, clears the "Buffs" sprite and
 * destroys the effect.
 */
using UnityEngine;

namespace Skill
{
    public class RetardBuff : BaseBuff
    {

        private float num = 0.3f;
        public RetardBuff(BuffContinuousType BCT = BuffContinuousType.Common) : base()
        {
            BuffID = 5;
            BuffName = "RetardBuff";
            BuffContinuous = BCT;
        }

        public override void StartBuff(Transform target, float time = 5, float num = 0)
        {

            base.StartBuff(target, time, num);
            num = target.GetComponent<EntityStatus>().runSpeed * num;//num 最大比例  0.3f
            // Once keeps the slowdown from being applied again on each second's tick.
            BuffCalculate = BuffCalculateType.Once;
            Prefab = Instantiate(ResourceManager.Load<GameObject>("Retard"));
            Transform fxTf = Prefab.transform;
            fxTf.parent = target.Find("Buffs");
            fxTf.position = fxTf.parent.position;
            TickBuff();
        }

        public override void StopBuff()
        {
            // Adds back the same field num that TickBuff subtracted.
            target.GetComponent<EntityStatus>().runSpeed += num;
            target.Find("Buffs").GetComponent<SpriteRenderer>().sprite = null;
            Destroy(Prefab);
        }

        public override void TickBuff()
        {
            // Example, using the field num of 0.3: runSpeed 5 becomes 4.7, and StopBuff brings it
            // back to 5.
            target.GetComponent<EntityStatus>().runSpeed -= num;
        }
    }
}
