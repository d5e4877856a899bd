using System;
using UnityEngine;

/// <summary>
/// 动画事件行为: the skill clip's event calls OnAttack, which raises attackHandler.
/// </summary>
public class AnimationgEventBehaviour : MonoBehaviour
{
    public event Action attackHandler;

    /// <summary>
    /// 由动画关键帧调用
    /// </summary>
    public void OnAttack()
    {
        attackHandler?.Invoke();
    }
}
