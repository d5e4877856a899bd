namespace AI.FSM
{
    /// <summary>
    /// States an enemy can be in; each value but Default names a class AI.FSM.&lt;ID&gt;State.
    /// Default (0) is reserved: BaseFSM.ChangeActiveState reads it as "back to the default state".
    /// </summary>
    public enum StateID
    {
        //默认状态
        Default,
        Idle,
        Dead,
        Happy,
        Pursuit,
        Attack,
        Tetanic,
        SkillOne,
        SkillTwo
    }
}
