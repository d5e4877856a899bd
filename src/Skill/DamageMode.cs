namespace Skill
{
    /// <summary>
    /// Kind of value a skill entry carries. Entries ending in T hold an elemental amount, entries
    /// ending in S hold the chance to apply that state. Air, Repel and VertigoS are chances too.
    /// Shield should only add a buff, as its own note says.
    /// </summary>
    public enum DamageMode
    {
        /// <summary>
        /// 恢复值
        /// </summary>
        Reply,

        /// <summary>
        /// 伤害值
        /// </summary>
        Damage,

        /// <summary>
        /// 护盾 （护盾应该只添加buff，这样逻辑更清晰）
        /// </summary>
        Shield,

        /// <summary>
        /// 消除目标身上的debuff
        /// </summary>
        Dispel,

        /// <summary>
        /// 攻击力系数
        /// </summary>
        AtkAmplification,

        /// <summary>
        /// 冰冻值
        /// </summary>
        FrozenT,

        /// <summary>
        /// 冰冻状态概率
        /// </summary>
        FrozenS,

        /// <summary>
        /// 燃烧值
        /// </summary>
        BurnT,

        /// <summary>
        /// 燃烧状态概率
        /// </summary>
        BurnS,

        /// <summary>
        /// 感电值
        /// </summary>
        LightningT,

        /// <summary>
        /// 感电状态概率
        /// </summary>
        LightningS,

        /// <summary>
        /// 浮空状态概率
        /// </summary>
        Air,

        /// <summary>
        /// 击飞状态概率
        /// </summary>
        Repel,

        /// <summary>
        /// 眩晕状态概率
        /// </summary>
        VertigoS,

        /// <summary>
        /// 迟缓值
        /// </summary>
        RetardT,

        /// <summary>
        /// 迟缓状态概率
        /// </summary>
        RetardS
    }
}
