/*
 * Lets suit-equipment effects hook into combat moments through one shared manager. Handlers are
 * registered per SuitEventType into one of nine events. ReleaseSuitEvent later runs every handler
 * of the chosen event in subscription order and passes an integer along the chain. Each handler
 * gets the value left by the ones before it and can replace it by returning canDo true. JustOnce
 * handlers are never stored: subscribing or unsubscribing with that type calls the handler once on
 * the spot, and SubOrUns tells it which of the two happened.
 */
using UnityEngine;

/// <summary>
/// The events are instance members, so subscribers and publishers must reach the same EventManager
/// object to see each other's handlers.
/// </summary>
public class EventManager : MonoSingleton<EventManager>
{
    /// <summary>
    /// Every hook gets the acting owner, an optional target, the running integer, an effect string
    /// and a flag. It returns a candidate value plus canDo, which decides whether ReleaseSuitEvent
    /// adopts that value.
    /// </summary>
    public delegate (int val, bool canDo) SuitEquipmentEventHandler(
        Transform owner, Transform target, int val = 0,string effect="", bool SubOrUns = true);
    /// <summary>
    /// There is one multicast event per SuitEventType except JustOnce; each stays null until
    /// something subscribes to it.
    /// </summary>
    public event SuitEquipmentEventHandler SkillDamageEvent;
    public event SuitEquipmentEventHandler OnDamageEvent;
    public event SuitEquipmentEventHandler AttackEvent;
    public event SuitEquipmentEventHandler SkillEvent;
    public event SuitEquipmentEventHandler EndAttackEvent;
    public event SuitEquipmentEventHandler EndSkillDamageEvent;
    public event SuitEquipmentEventHandler EndOnDamageEvent;
    public event SuitEquipmentEventHandler EndSkillEvent;
    public event SuitEquipmentEventHandler KillEnemyEvent;
    /// <summary>
    /// Adds Handler to the event that matches eventType; a type with no case here is ignored.
    /// Subscribing the same handler twice makes it run twice per release, and the second run sees
    /// the value the first one returned.
    /// </summary>
    public void SubscribeToSuitEvent(SuitEventType eventType, SuitEquipmentEventHandler Handler)
    {
        switch (eventType) {
            case SuitEventType.AttackEvent:
                AttackEvent += Handler;
                break;
            case SuitEventType.OnDamageEvent:
                OnDamageEvent += Handler;
                break;
            case SuitEventType.SkillDamageEvent:
                SkillDamageEvent += Handler;
                break;
            case SuitEventType.SkillEvent:
                SkillEvent += Handler;
                break;
            case SuitEventType.JustOnce:
                // A JustOnce handler runs at once with this manager's transform as owner, a null
                // target, value 0 and SubOrUns true, so it must cope with a null target; its
                // returned tuple is discarded.
                Handler(this.transform, null,0, "", true);
                break;
            case SuitEventType.EndAttackEvent:
                EndAttackEvent += Handler;
                break;
            case SuitEventType.EndOnDamageEvent:
                EndOnDamageEvent += Handler;
                break;
            case SuitEventType.EndSkillDamageEvent:
                EndSkillDamageEvent += Handler;
                break;
            case SuitEventType.EndSkillEvent:
                EndSkillEvent += Handler;
                break;
            case SuitEventType.KillEnemyEvent:
                KillEnemyEvent += Handler;
                break;
        }
    }

    /// <summary>
    /// Mirrors SubscribeToSuitEvent. A delegate equal to the one added (same method and target) is
    /// removed, and removing one that was never added leaves the event unchanged.
    /// </summary>
    public void UnsubscribeToSuitEvent(SuitEventType eventType, SuitEquipmentEventHandler Handler)
    {
        switch (eventType)
        {
            case SuitEventType.AttackEvent:
                AttackEvent -= Handler;
                break;
            case SuitEventType.OnDamageEvent:
                OnDamageEvent -= Handler;
                break;
            case SuitEventType.SkillDamageEvent:
                SkillDamageEvent -= Handler;
                break;
            case SuitEventType.SkillEvent:
                SkillEvent -= Handler;
                break;
            case SuitEventType.JustOnce:
                // The JustOnce handler is called again with SubOrUns false, so it can undo what it
                // did when it was subscribed.
                Handler(this.transform, null, 0, "", false);
                break;
            case SuitEventType.EndAttackEvent:
                EndAttackEvent -= Handler;
                break;
            case SuitEventType.EndOnDamageEvent:
                EndOnDamageEvent -= Handler;
                break;
            case SuitEventType.EndSkillDamageEvent:
                EndSkillDamageEvent -= Handler;
                break;
            case SuitEventType.EndSkillEvent:
                EndSkillEvent -= Handler;
                break;
            case SuitEventType.KillEnemyEvent:
                KillEnemyEvent -= Handler;
                break;
        }
    }
    /// <summary>
    /// 发布一个事件消息
    /// </summary>
    public (int val, bool canDo) ReleaseSuitEvent(SuitEventType EventType, Transform Owner,Transform Target,
        int val = 0, string effect="", bool SubOrUns = true)
    {
        // Handlers are invoked one at a time through GetInvocationList instead of as one multicast
        // call, which would keep only the last handler's tuple. Example: val 10; the first handler
        // returns (15, true), the second (99, false), and the third gets 15 and returns (30,
        // true); the call returns (30, true).
        switch (EventType)
        {
            case SuitEventType.AttackEvent:
                // The null check is needed because an event with no subscribers is null; with no
                // handlers val comes back unchanged.
                if (AttackEvent != null)
                {
                    foreach (var item in AttackEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        // Only a true canDo commits the value. On a false result the next handler
                        // still sees the previous value.
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            case SuitEventType.OnDamageEvent:
                if (OnDamageEvent != null)
                {
                    foreach (var item in OnDamageEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            case SuitEventType.SkillDamageEvent:
                if (SkillDamageEvent != null)
                {
                    foreach (var item in SkillDamageEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            case SuitEventType.SkillEvent:
                if (SkillEvent != null)
                {
                    foreach (var item in SkillEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            // End events go through the same loop as their start counterparts; the manager itself
            // does not pair a start with its end.
            case SuitEventType.EndAttackEvent:
                if (EndAttackEvent != null)
                {
                    foreach (var item in EndAttackEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            case SuitEventType.EndOnDamageEvent:
                if (EndOnDamageEvent != null)
                {
                    foreach (var item in EndOnDamageEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            case SuitEventType.EndSkillDamageEvent:
                if (EndSkillDamageEvent != null)
                {
                    foreach (var item in EndSkillDamageEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            case SuitEventType.EndSkillEvent:
                if (EndSkillEvent != null)
                {
                    foreach (var item in EndSkillEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if(result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
            case SuitEventType.KillEnemyEvent:
                if (KillEnemyEvent != null)
                {
                    foreach (var item in KillEnemyEvent.GetInvocationList())
                    {
                        (int val, bool canDo) result = ((SuitEquipmentEventHandler)item)(Owner, Target, val, effect, SubOrUns);
                        if (result.canDo == true)
                        {
                            val = result.val;
                        }
                    }
                }
                break;
        }
        // canDo is always true here, whatever the handlers returned. An exception in any handler
        // stops the loop and reaches the caller.
        return (val, true) ;
    }


}

/// <summary>
/// Base for components that are handed a new integer through the virtual 更新数据; the base version
/// does nothing, so only overrides react.
/// </summary>
public class SuitActionedScript: MonoBehaviour
{
    public virtual void 更新数据(int value)
    {

    }
}
