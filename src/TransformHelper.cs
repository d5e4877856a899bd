/*
 * Helpers for finding descendants by name and for turning characters left or right by setting
 * flipX on child sprites. The static LookAtTarget methods reach the private SetFilp through the
 * lazily created Instance.
 */
using UnityEngine;

public class TransformHelper
{
    private static TransformHelper _Instance;
    private TransformHelper() { }

    public static TransformHelper Instance
    {
        get {
            if (_Instance == null)
            {
                _Instance = new TransformHelper();
            }
            return _Instance;
    }
    }

    /// <summary>
    /// 查找指定名称的子物体（逐级递归查找所有后代）
    /// </summary>
    /// <param name="trans">父物体</param>
    /// <param name="goName">子物体名</param>
    /// <returns></returns>
    public static Transform FindChild(Transform trans, string goName)
    {
        //chlidTrans是要找的子物体Tramsform
        Transform chlidTrans = trans.Find(goName);
        //不为空就直接返回
        if (chlidTrans != null)
        {
            return chlidTrans;
        }
        //遍历下一级
        foreach (Transform item in trans)
        {
            // The search is depth-first, so a match under an earlier child wins before later
            // children are searched.
            chlidTrans = FindChild(item, goName);
            if (chlidTrans != null)
            {
                return chlidTrans;
            }
        }
        //没找到返回null
        return null;
    }

    //角色面向目标
    public static void LookWith(Entity player, GameDefine.LookWith lookWith)
    {
        player.lookWith = lookWith;
    }
    public static void LookAtTarget(Transform trs, float axis)
    {
        // A positive axis flips the sprites, a negative one unflips them, and zero leaves them as
        // they are.
        if (axis > 0f)
        {
            Instance.SetFilp(trs, true);
        }
        if (axis < 0f)
        {
            Instance.SetFilp(trs, false);
        }
    }
    
    public static void LookAtTarget(Transform trs, Transform target)
    {
        // With trs at x 2 and the target at x 5, axis is 3, so the sprites get flipX true.
        float axis = target.position.x - trs.position.x;
        if (axis>0f)
        {
            Instance.SetFilp(trs,true);
        }
        if (axis<0f)
        {
            Instance.SetFilp(trs, false);
        }
    }

    void SetFilp(Transform trs,bool filp)
    {
        // Only the children change, not trs itself, and deeper levels are handled first by
        // recursion. Weapon-tagged children keep their flipX, but their own children are still
        // visited.
        for (int i = 0; i < trs.childCount; i++)
        {
            if (trs.GetChild(i).childCount != 0)
            {
                SetFilp(trs.GetChild(i), filp);
            }
            if (trs.GetChild(i).GetComponent<SpriteRenderer>()!=null&& !trs.GetChild(i).CompareTag("Weapon"))
            {
                trs.GetChild(i).GetComponent<SpriteRenderer>().flipX = filp;
            }
        }
    }
}
