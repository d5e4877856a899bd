namespace Skill
{
    /// <summary>
    /// 增益或减益因时间结束结束方式
    /// </summary>
    public enum BuffShutDownType
    {
        /// <summary>
        /// 全部结束
        /// </summary>
        All,

        /// <summary>
        /// 叠加层减1
        /// </summary>
        Layer,
    }
}
