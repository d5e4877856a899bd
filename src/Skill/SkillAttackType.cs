namespace Skill
{
    /// <summary>
    /// 技能攻击类型
    /// </summary>
    public enum SkillAttackType
    {
        /// <summary>
        /// 子弹
        /// </summary>
        Bullet,

        /// <summary>
        /// 跟踪子弹
        /// </summary>
        RBullet,

        /// <summary>
        /// 自体增益
        /// </summary>
        Buff,

        /// <summary>
        /// 范围内目标影响
        /// </summary>
        Scope,

        /// <summary>
        /// 攻击
        /// </summary>
        Attack,

        /// <summary>
        /// 线型
        /// </summary>
        Linetype,

        /// <summary>
        /// 飞向指定位置
        /// </summary>
        Remote,

        /// <summary>
        /// 尸体使用
        /// </summary>
        Corps,

        /// <summary>
        /// 近战
        /// </summary>
        Melee,

        /// <summary>
        /// 多段
        /// </summary>
        Ntimes,
    }
}
