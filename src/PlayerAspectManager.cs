/*
 * Changes the player's look per equipment slot by relabelling SpriteResolver parts, and keeps the
 * weapon's idle animation and attack type in step. InitMeshSets builds one setter and one reset
 * delegate per slot. Start registers them under "helmet", "armor", "weapon" and "shield" and pairs
 * the two weapon lists into a lookup. ChangeAspect and ResetAspect look delegates up by key, using
 * EquipType.ToString() for Equipment, so those enum names must match the keys. About 0.3 seconds
 * after Start, every slot is reset to DefultAspect.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using Anima2D;


internal class PlayerAspectManager : MonoBehaviour
{
    #region 格式
    private delegate void MeshReset();
    private delegate void MeshSets(string path, Equipment eq);
    #endregion

    #region 字段
    [SerializeField] AttackManager AM;
    Animator anim;

    int IdleType = 0;


    //图集脚本
    public List<SpriteResolver> PlayerBody;

    [Tooltip("头 身 左手 右手 左脚 右脚")]
    public List<string> beforEquaiList = new List<string>();
    Dictionary<string, MeshReset> equaierReset = new Dictionary<string, MeshReset>();
    Dictionary<string, MeshSets> equaiers = new Dictionary<string, MeshSets>();


    /// <summary>
    /// Set in Start from Transform.ToString(), which gives the object name followed by the type in
    /// parentheses. Only the text before the first space is kept, so a name containing spaces is
    /// cut short.
    /// </summary>
    string name;
    MeshSets HilmetSet, ArmorSet, WeaponSet, ShieldSet;
    MeshReset HilmetReset, ArmorReset, WeaponReset, ShieldReset;



    /// <summary>
    /// The code reads only indices 0 to 3, as the defaults for helmet, armor, weapon and shield.
    /// </summary>
    [Tooltip("头 身 左武 右武 左手 右手 左脚 右脚")]
    public List<string> DefultAspect;




    /// <summary>
    /// Paired by index with 攻击武器队列 to build 武器字典. The second list needs at least as many entries,
    /// and a repeated type makes Dictionary.Add throw.
    /// </summary>
    [SerializeField] List<Player.WeaponType> 攻击武器类型队列;


    [SerializeField] List<PlayerAspect> 攻击武器队列;
    Dictionary<Player.WeaponType, PlayerAspect> 武器字典;
    #endregion


    #region 处理图片
    SpriteMesh MeshSet(string path)
    {
        return Resources.Load<SpriteMesh>(path);
    }


    /// <summary>
    /// Keeps the path up to and including its first underscore, drops anything before "Img/", then
    /// loads the path plus num. For example, "Assets/Img/Hero_02" with num "05" loads
    /// "Img/Hero_05".
    /// </summary>
    SpriteMesh MeshSetHF(string path, string num)
    {
        var a = path.IndexOf("_") + 1;
        if (a > 0)
        {
            path = path.Substring(0, a);
        }
        a = path.IndexOf("Img/");
        if (a > 0)
        {
            path = path.Substring(a);
        }

        return Resources.Load<SpriteMesh>(path + num);
    }
    #endregion

    #region 初始化
    // Start is called before the first frame update
    void Start()
    {
        InitMeshSets();
        anim = GetComponent<Animator>();

        name = transform.ToString();
        name = name.Substring(0, name.IndexOf(" "));

        equaiers.Add("helmet", HilmetSet);
        equaiers.Add("armor", ArmorSet);
        equaiers.Add("weapon", WeaponSet);
        equaiers.Add("shield", ShieldSet);
        equaierReset.Add("helmet", HilmetReset);
        equaierReset.Add("armor", ArmorReset);
        equaierReset.Add("weapon", WeaponReset);
        equaierReset.Add("shield", ShieldReset);

        武器字典 = new Dictionary<Player.WeaponType, PlayerAspect>();
        for (int i = 0; i < 攻击武器类型队列.Count; i++)
        {
            武器字典.Add(攻击武器类型队列[i], 攻击武器队列[i]);
        }
        StartCoroutine(StartResetAllAspect());
    }


    IEnumerator StartResetAllAspect()
    {
        yield return new WaitForSeconds(0.3f);
        ResetAllAspect();
    }
    void InitMeshSets()
    {
        // PlayerBody indices used here: helmet 0, armor 1 to 5, weapon 6, shield 7.
        HilmetSet = (string name, Equipment eq) =>
        {
            PlayerBody[0].SetCategoryAndLabel(PlayerBody[0].GetCategory(), name);
        };
        ArmorSet = (string name, Equipment eq) =>
        {

            PlayerBody[1].SetCategoryAndLabel(PlayerBody[1].GetCategory(), name);
            // Hand and foot labels replace the last character of the armor label, so "AB" gives
            // "A手" and "A脚". An empty label makes Substring throw.
            PlayerBody[2].SetCategoryAndLabel(PlayerBody[2].GetCategory(), name.Substring(0,name.Length-1)+"手");
            PlayerBody[3].SetCategoryAndLabel(PlayerBody[3].GetCategory(), name.Substring(0, name.Length - 1) + "手");
            PlayerBody[4].SetCategoryAndLabel(PlayerBody[4].GetCategory(), name.Substring(0, name.Length - 1) + "脚");
            PlayerBody[5].SetCategoryAndLabel(PlayerBody[5].GetCategory(), name.Substring(0, name.Length - 1)+"脚");
        };
        WeaponSet = (string name, Equipment eq) =>
        {
            PlayerBody[6].SetCategoryAndLabel(PlayerBody[6].GetCategory(), name);
            // Each weapon type maps to an IdleType value (剑 0, 太刀 1, 枪 2, 拳 3). The cached field
            // skips setting the Animator parameter when the value is unchanged.
            switch (eq.weaponType)
            {
                case Player.WeaponType.枪:
                    if (IdleType != 2)
                    {
                        anim.SetInteger("IdleType", 2);
                        IdleType = 2;
                    }

                    break;
                case Player.WeaponType.拳:
                    if (IdleType != 3)
                    {
                        anim.SetInteger("IdleType", 3);
                        IdleType = 3;
                    }

                    break;
                case Player.WeaponType.剑:
                    if (IdleType != 0)
                    {
                        anim.SetInteger("IdleType", 0);
                        IdleType = 0;
                    }

                    break;
                case Player.WeaponType.太刀:
                    // 太刀 also puts its sheath, the weapon image name plus "鞘", on the shield slot.
                    // A hand value of 2 below replaces it with "空手".
                    ChangeAspect("shield", eq.img+"鞘");
                    if (IdleType != 1)
                    {
                        anim.SetInteger("IdleType", 1);

                        IdleType = 1;
                    }

                    break;
                case Player.WeaponType.非武器:
                    break;
                default:
                    break;
            }
            if (eq.hand == 2)
            {
                ChangeAspect("shield", "空手");
            }
            if (eq.weaponType != Player.WeaponType.非武器)
            {
                AM.切换武器(eq.weaponType);
            }
            // 武器字典 must hold every weapon type that gets equipped, 非武器 included, or the indexer
            // throws KeyNotFoundException.
            武器字典[eq.weaponType].SetEquipmentSprite("主武器", name);
        };
        ShieldSet = (string name, Equipment eq) =>
        {
            PlayerBody[7].SetCategoryAndLabel(PlayerBody[7].GetCategory(), name);
        };
        HilmetReset = () =>
        {
            PlayerBody[0].SetCategoryAndLabel(PlayerBody[0].GetCategory(), DefultAspect[0]);
        };
        ArmorReset = () =>
        {
            PlayerBody[1].SetCategoryAndLabel(PlayerBody[1].GetCategory(), DefultAspect[1]);
            PlayerBody[2].SetCategoryAndLabel(PlayerBody[2].GetCategory(), DefultAspect[1].Substring(0, DefultAspect[1].Length - 1) + "手");
            PlayerBody[3].SetCategoryAndLabel(PlayerBody[3].GetCategory(), DefultAspect[1].Substring(0, DefultAspect[1].Length - 1) + "手");
            PlayerBody[4].SetCategoryAndLabel(PlayerBody[4].GetCategory(), DefultAspect[1].Substring(0, DefultAspect[1].Length - 1) + "脚");
            PlayerBody[5].SetCategoryAndLabel(PlayerBody[5].GetCategory(), DefultAspect[1].Substring(0, DefultAspect[1].Length - 1) + "脚");

        };
        WeaponReset = () =>
        {
            PlayerBody[6].SetCategoryAndLabel(PlayerBody[6].GetCategory(), DefultAspect[2]);
            AM.切换武器(Player.WeaponType.剑);
        };
        ShieldReset = () =>
        {
            PlayerBody[7].SetCategoryAndLabel(PlayerBody[7].GetCategory(), DefultAspect[3]);
        };
    }
    #endregion

    #region 切换装备
    public void ChangeAspect(string equaierType, string equaierName)
    {
        // Passes null as the Equipment. The weapon setter reads eq, while the shield setter that
        // WeaponSet calls here ignores it.
        equaiers[equaierType].Invoke(equaierName, null);
    }
    public void ChangeAspect(Equipment eq)
    {
        equaiers[eq.EquipType.ToString()].Invoke(eq.img, eq);
    }

    #endregion

    #region 还原装备切换
    public void ResetAllAspect()
    {
        equaierReset["helmet"].Invoke();
        equaierReset["armor"].Invoke();
        // Also switches AM back to 剑, but leaves IdleType unchanged.
        equaierReset["weapon"].Invoke();
        equaierReset["shield"].Invoke();

    }

    //还原的敬礼还需要装备的信息，因为需要判断手部
    public void ResetAspect(Equipment eq)
    {
        // After restoring the slot, a weapon reset also returns IdleType to 0. For equipment with
        // hand 2, it also restores the default shield that the setter had replaced.
        equaierReset[eq.EquipType.ToString()].Invoke();

        if (eq.EquipType.ToString().Equals("weapon"))
        {
            AM.切换武器(Player.WeaponType.剑);
            if (IdleType != 0)
            {
                anim.SetInteger("IdleType", 0);
                IdleType = 0;
            }
            if (eq.hand == 2)
            {
                ResetAspect("shield");
            }
        }
    }
    public void ResetAspect(string equipmentType)
    {
        equaierReset[equipmentType].Invoke();
    }
    #endregion
}
