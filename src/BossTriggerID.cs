/// <summary>
/// Boss的切换条件编号: each value names a class &lt;ID&gt;BossTrigger deriving from BossFSMTrigger.
/// </summary>
public enum BossTriggerID
{
    SawTarget,
    SoLazy,
    CanAttack,
    CanNotAttack,
    CanSkillOne,
    CanSkillTwo,
    CanSkillThr,
    CanSkillFour,
    CanNotSkill,
    MissingTarget,
    KilledTarget,
    NoHealth,
    WorwolfPursuit
}
