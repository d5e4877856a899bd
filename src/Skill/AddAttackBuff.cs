/*
 * A buff that raises the target's EntityStatus.Damage by the integer part of Num when started and
 * lowers it by the same amount when stopped. It also shows an "AddAttack" effect parented under
 * the target's "Buffs" child.
 */
using UnityEngine;

namespace Skill
{
    public class AddAttackBuff : BaseBuff
    {


        public AddAttackBuff(BuffContinuousType BCT = BuffContinuousType.Common) : base()
        {
            BuffID = 1;
            BuffName = "AddAttackBuff";
            BuffContinuous = BCT;
        }

        public override void StartBuff(Transform target, float num = 0, float time = 5)
        {
            base.StartBuff(target, time, num);
            // Once keeps BuffManager's OnTick from calling TickBuff again, so Damage is raised
            // only by the call below.
            BuffCalculate = BuffCalculateType.Once;
            Prefab = Instantiate(ResourceManager.Load<GameObject>("AddAttack"));
            Transform fxTf = Prefab.transform;
            // The target must have a child named "Buffs" to hold the effect.
            fxTf.parent = target.Find("Buffs");
            fxTf.position = fxTf.parent.position;
            TickBuff();
        }

        public override void StopBuff()
        {
            // The same (int) cast as TickBuff, so exactly the amount that was added is taken back
            // off.
            target.GetComponent<EntityStatus>().Damage -= (int)Num;// 这样稳妥些
            Destroy(Prefab);
        }

        public override void TickBuff()
        {
            target.GetComponent<EntityStatus>().Damage += (int)Num;


        }
    }
}
