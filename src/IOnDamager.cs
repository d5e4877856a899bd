using UnityEngine;

/// <summary>
/// 所有有攻击接口的物体都应遵循的行为
/// </summary>
public interface IOnDamager
{
    (int, bool) OnDamage(int damageVal, Transform aggressor = null, string Attributes = "Physics", int dynamics = 1);
}
