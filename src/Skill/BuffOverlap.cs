namespace Skill
{
    /// <summary>
    /// 增益和减益叠加类型枚举
    /// </summary>
    public enum BuffOverlap
    {
        /// <summary>
        /// 无重叠
        /// </summary>
        None,

        /// <summary>
        /// 重叠持续时间
        /// </summary>
        StackedTime,

        /// <summary>
        /// 重叠层数且持续时间
        /// </summary>
        StackedLayer,

        /// <summary>
        /// 重置持续时间
        /// </summary>
        ResterTime,
    }
}
