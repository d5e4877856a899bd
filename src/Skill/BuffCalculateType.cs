namespace Skill
{
    /// <summary>
    /// 增益或减益间隔时间结算方式枚举
    /// </summary>
    public enum BuffCalculateType
    {
        /// <summary>
        /// 一次
        /// </summary>
        Once,

        /// <summary>
        /// 循环
        /// </summary>
        Loop,

    }
}
