/// <summary>
/// 套装效果的事件类型: EventManager keeps one event per value; JustOnce handlers run once on
/// subscribe and once on unsubscribe.
/// </summary>
public enum SuitEventType
{
    AttackEvent,
    OnDamageEvent,
    SkillDamageEvent,
    SkillEvent,
    JustOnce,
    EndAttackEvent,
    EndOnDamageEvent,
    EndSkillDamageEvent,
    EndSkillEvent,
    KillEnemyEvent
}
