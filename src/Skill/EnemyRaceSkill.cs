namespace Skill
{
    /// <summary>
    /// 敌人种族技能: the race skill an enemy carries; Enemy puts it in its third skill slot.
    /// </summary>
    public class EnemyRaceSkill : RaceSkill
    {
    }
}
