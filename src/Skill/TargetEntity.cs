namespace Skill
{
    /// <summary>
    /// Which side a skill may select: itself, enemies, or both.
    /// </summary>
    public enum TargetEntity
    {
        /// <summary>
        /// 自身
        /// </summary>
        Self,

        /// <summary>
        /// 敌人
        /// </summary>
        Foe,

        /// <summary>
        /// 敌我都可以选中
        /// </summary>
        Both
    }
}
