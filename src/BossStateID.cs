/// <summary>
/// Boss的状态编号: each value but Default names a class &lt;ID&gt;State deriving from BossFSMState.
/// Default (0) is reserved: BossFSMBase.ChangeActiveState reads it as "back to the default state".
/// </summary>
public enum BossStateID
{
    //默认状态
    Default,
    Idle,
    Dead,
    Happy,
    Pursuit,
    Attack,
    SkillOne,
    SkillTwo,
    SkillThr,
    SkillFour,
    AngryPursuit
}
