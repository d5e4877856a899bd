namespace Skill
{
    /// <summary>
    /// How a continuous buff is tracked; only OneLv carries extra data.
    /// </summary>
    public enum BuffContinuousType
    {
        /// <summary>
        /// 普通，不需额外数据
        /// </summary>
        Common,

        /// <summary>
        /// 单阶级
        /// </summary>
        OneLv,
    }
}
