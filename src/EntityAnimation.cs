/// <summary>
/// 实体动画: plays an animation by name.
/// </summary>
public interface EntityAnimation
{
    void PlayAnimation(string animName);
}
