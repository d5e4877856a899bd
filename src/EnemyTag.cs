/// <summary>
/// 敌人标签: passed to GameProbabilityHelper.GetProbability by name.
/// </summary>
public enum EnemyTag
{
    Enemy,
    Elite,
    Boss
}
