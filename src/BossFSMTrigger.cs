/*
 * Base for boss transition conditions; construction calls Init, HandleTrigger reports firing.
 */
using UnityEngine;

public abstract class BossFSMTrigger
{
    public BossTriggerID triggerID { get; set; }
    public BossFSMTrigger() {
        Init();
    }
    public abstract void Init();
    public abstract bool HandleTrigger(BossFSMBase fsm);
}
