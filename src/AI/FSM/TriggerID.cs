/*
 * Enumerates AI state machine trigger identifiers; members take implicit values by position, so
 * reordering shifts their numbers.
 */
namespace AI.FSM
{
    public enum TriggerID
    {
        //Attack
        SawTarget,
        NoHealth,
        CanAttack,
        CanSkillOne,
        CanSkillTwo,
        CanSkillThr,
        CanSkillFour,
        CanNotAttack,
        MissingTarget,
        KilledTarget,
        SoLazy,
        EndAttack,
        UnderAttack,
        CanNotSkill,
        IsTetanic,
        NotTetanic
    }
}
