/// <summary>
/// 可重置的物体: GameObjectPool calls OnReset each time it hands the object out again.
/// </summary>
public interface IResetable
{
    void OnReset();
}
