/*
 * Keeps one active weapon object from a set given as two parallel inspector lists and passes
 * attack requests to that weapon's BaseAttack. Start pairs the lists by index into 武器字典, and 切换武器
 * must run once before 攻击, since until then there is no current attack system.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 接收切换武器按键信息，进行武器切换，进行攻击操作
/// </summary>
public class AttackManager : MonoBehaviour
{
    /// <summary>
    /// 储存武器的类型
    /// </summary>
    [SerializeField]
    private List<Player.WeaponType> 攻击武器类型队列;
    /// <summary>
    /// 储存攻击武器的队列
    /// </summary>
    [SerializeField]
    private List<GameObject> 攻击武器队列;
    /// <summary>
    /// 储存当前进行攻击的械对象
    /// </summary>
    private GameObject 当前武器;
    /// <summary>
    /// 当前武器的攻击系统
    /// </summary>
    private BaseAttack 当前攻击系统;
    private Dictionary<Player.WeaponType, GameObject> 武器字典;
    void Start()
    {
        武器字典 = new Dictionary<Player.WeaponType, GameObject>();
        for (int i = 0; i < 攻击武器类型队列.Count; i++)
        {
            // Add throws on a repeated weapon type, and the object list must be at least as long
            // as the type list.
            武器字典.Add(攻击武器类型队列[i], 攻击武器队列[i]);
        }
    }

    /// <summary>
    /// 切换当前武器
    /// </summary>
    public void 切换武器(Player.WeaponType 武器类别)
    {
        if (当前武器 != null)
        {
            // Deactivating first runs the old weapon's BaseAttack.OnDisable, which gives back any
            // run speed its unfinished attacks took.
            当前武器.SetActive(false);
        }

        当前武器 = 武器字典[武器类别];
        当前武器.SetActive(true);
        当前攻击系统 = 当前武器.GetComponent<BaseAttack>();
    }
    /// <summary>
    /// 使用当前武器进行攻击
    /// </summary>
    public void 攻击()
    {
        当前攻击系统.进行攻击();
    }

}
