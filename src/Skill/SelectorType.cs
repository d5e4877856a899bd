namespace Skill
{
    /// <summary>
    /// 选择器类型
    /// </summary>
    public enum SelectorType
    {
        /// <summary>
        /// 一个扇形
        /// </summary>
        Sector,

        /// <summary>
        /// 自体
        /// </summary>
        Selfor,

    }
}
