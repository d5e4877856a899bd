using UnityEngine;

/// <summary>
/// 血条管理: a bar sets isShow false when its entity is dead.
/// </summary>
public class HPBarManager : MonoBehaviour
{
    public bool isShow = true;
}
