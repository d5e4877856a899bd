namespace Skill
{
    /// <summary>
    /// 增益/减益类型
    /// </summary>
    public enum BuffType
    {
        /// <summary>
        /// 恢复生命值百分比
        /// </summary>
        AddHp,

        /// <summary>
        /// 增加最大生命值百分比
        /// </summary>
        AddMaxHp,

        /// <summary>
        /// 减少生命值百分比
        /// </summary>
        SubHp,

        /// <summary>
        /// 降低最大生命值百分比
        /// </summary>
        SubMaxHp,

        /// <summary>
        /// 附加眩晕
        /// </summary>
        AddVertigo,

        /// <summary>
        /// 增加攻击力百分比
        /// </summary>
        AddAttack,

        /// <summary>
        /// 增加防御力百分比
        /// </summary>
        AddDefense,

        /// <summary>
        /// 燃烧
        /// </summary>
        Burn,

        /// <summary>
        /// 冰冻
        /// </summary>
        Frozen,

        /// <summary>
        /// 感电
        /// </summary>
        Lightning,

        /// <summary>
        /// 附加浮空
        /// </summary>
        AddFloated,

        /// <summary>
        /// 附加击飞
        /// </summary>
        AddRepel,

        /// <summary>
        /// 增加冲刺
        /// </summary>
        AddSprint,

        /// <summary>
        /// 增加在空中的伤害
        /// </summary>
        AddDamageFloated,

        /// <summary>
        /// 是否忽略重力
        /// </summary>
        AddIsIgnoreGravity,


    }

}
