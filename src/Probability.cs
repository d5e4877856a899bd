/// <summary>
/// 掉落品质概率: what GameProbabilityHelper.GetProbability rolls.
/// </summary>
public enum Probability
{
    Normal,
    Uncommon,
    Epic,
    Legend
}
