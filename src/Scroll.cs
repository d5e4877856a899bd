/*
 * A skill scroll item holding the Item fields plus skill range, angle, damage, timing, prefab and
 * animation names, attack type and summon settings, all copied from the constructor. It does not
 * override the getcitiao methods, so they return null for scrolls.
 */
using UnityEngine;

public class Scroll : Item
{
    public float skillAttackDistance { get; set; }
    public float skillAttackAngle { get; set; }
    public float skillDamage { get; set; }
    public float skillDurationTime { get; set; }
    public float skillDamageInterval { get; set; }
    public string skillPrefabName { get; set; }
    public string skillAnimationName { get; set; }

    public Skill.SkillAttackType attackType { get; set; }//持续型还是召唤型
    public string damageMode { get; set; }//排斥冲击或吸引冲击
    public float aimPoint { get; set; }

    public int summonCount { get; set; }//总攻击次数
    public int summonNum { get; set; }//召唤物的数量
    public int SummonType { get; set; }
    public float summonInterval { get; set; }//召唤物的攻击间隔
    public string Attribute { get; set; }//属性

    /// <summary>
    /// The argument order differs from the property order: distance comes before angle, and
    /// summonCount, SummonType, summonInterval come before summonNum, so callers must follow this
    /// list and not the declarations.
    /// </summary>
    public Scroll(int id,string name,ItemType itemType,ItemQuality quality,string description,string image,float skillAttackDistance,
        float skillAttackAngle,float skillDamage,float skillDurationTime,float skillDamageInterval,string skillPrefabName,
        string skillAnimationName,Skill.SkillAttackType attackType,string damageMode,float aimPoint,int summonCount,int SummonType,
        float summonInterval,int summonNum,string Attribute) : base(id,name,itemType,quality,description,image)
    {
        this.skillAttackAngle = skillAttackAngle;
        this.skillAttackDistance = skillAttackDistance;
        this.skillDamage = skillDamage;
        this.skillDurationTime = skillDurationTime; 
        this.skillDamageInterval = skillDamageInterval;
        this.skillDamage = skillDamage;
        this.skillPrefabName = skillPrefabName;
        this.skillAnimationName = skillAnimationName;
        this.attackType = attackType;
        this.damageMode = damageMode;
        this.aimPoint = aimPoint;
        this.summonCount = summonCount;
        this.SummonType = SummonType;
        this.summonInterval = summonInterval;
        this.summonNum = summonNum;
        this.Attribute = Attribute;
    }

}
