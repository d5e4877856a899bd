/*
 * A serializable record that describes one skill. Its two Init overloads fill it either from
 * separate values or from another SkillData. Both also parse a "+"-separated damage-mode string
 * and set skillLevel from the animation name. Hidden fields such as skillPrefab and skillOwner are
 * filled at run time by CharacterSkillManager.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Skill
{
    [System.Serializable]
    public class SkillData
    {
        public int skillID;//技能ID
        public int skillCoolTime;//冷却时间

        public float skillAttackDistance;//攻击距离
        public float skillAttackAngle;//攻击角度
        [HideInInspector]
        public GameObject[] skillAttackTarget;//攻击对象
        /// <summary>
        /// Init replaces this default with the array it is given; the copy overload shares the
        /// other skill's array instead of copying it.
        /// </summary>
        public string[] skillAttackTargetTags = new string[] { "Enemy" , "Boss"}; // 攻击对象的Tag

        public float skillDamage;//技能伤害
        public float skillDurationTime;//持续时间(0意味着永久化)
        public float skillDamageInterval;//伤害间隔

        [HideInInspector]
        public GameObject skillOwner;//技能拥有者
        public string skillPrefabName;//技能预设体的名字      
        [HideInInspector]
        public GameObject skillPrefab;//技能预设体
        public string skillAnimationName;//技能动画名称
         
        public string skillHitFxName;//技能击中点预设体名字
        [HideInInspector]
        public GameObject skillHitFxPrefab;//技能击中点预设体
        public int skillLevel;//技能等级
    
        public bool activated;//技能激活
        [Tooltip("子弹/线性Bullet,buffBuff,范围Scope,攻击Attack,扇形Sector,盾性Shield,随机Random")]
        public SkillAttackType attackType;//技能攻击类型
        /// <summary>
        /// 效态类型
        /// </summary>
        public string Attribute;//效果，爆炸，寒冷等效果，特效
        public Vector3 targetPosition;//目标坐标（由召唤者传到召唤物身上）
        public float aimPoint;//目标到坐标点的距离，用于召唤物的移动距离
        public int SummonType;//技能类型，如果是0，代表原地召唤，1代表目标坐标召唤，-1代表从召唤者坐标发射到目标
        public float summonInterval; //生成间隔，不至于召唤过程一瞬间完成
        [Tooltip("回复Reply,伤害Hurt,增盾Shield,驱散Dispel,攻击增幅buff AtkAmplification,冰冻buff Frozen,燃烧buff Burn,闪电buff Lightning,吹风buff Air,击退Repel")]
        public List<DamageMode> damageMode;

        public TargetEntity targetEntity;
        [Tooltip("自身Selfor,扇形Sector")]
        public SelectorType selectorType;
        internal void Init(int id, string skillAnimationName, float skillAttackAngle, float skillAttackDistance
             , float skillDamage, float skillDamageInterval, float skillDurationTime, string skillPrefabName, SkillAttackType attackType
             , string damageMode, string[] targetTags, float aimPoint, int summonCount, int summonNum
            , int SummonType, float summonInterval, string Attribute)
        {
            skillID = id;

            this.skillAnimationName = skillAnimationName;
            this.skillAttackAngle = skillAttackAngle;
            this.skillAttackDistance = skillAttackDistance;
            this.skillDamage = skillDamage;
            this.skillDamageInterval = skillDamageInterval;
            this.skillDurationTime = skillDurationTime;
            this.skillPrefabName = skillPrefabName;
            this.attackType = attackType;
            // Rebuilt from the string each time, replacing any earlier list.
            this.damageMode = damageModeCreate(damageMode);
            this.skillAttackTargetTags = targetTags;

            this.aimPoint = aimPoint;
            // These two fields are declared at the end of the class and default to 1.
            this.summonCount = summonCount;
            this.summonNum = summonNum;
            this.SummonType = SummonType;
            this.summonInterval = summonInterval;
            this.Attribute = Attribute;
            // Example: "快发技能" sets level 2. Any other name leaves skillLevel unchanged;
            // EnemySSManager feeds it to the animator as "Lv".
            switch (skillAnimationName)
            {
                case "瞬发技能":
                    skillLevel = 1;
                    break;
                case "快发技能":
                    skillLevel = 2;
                    break;
                case "慢发技能":
                    skillLevel = 3;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Copies only the fields listed below, so cool time, activation, hit effect, selector
        /// type, target entity, prefab and owner keep their own values.
        /// </summary>
        internal void Init(int id, SkillData skill, string damageMode)
        {
            skillID = id;

            this.skillAnimationName = skill.skillAnimationName;
            this.skillAttackAngle = skill.skillAttackAngle;
            this.skillAttackDistance = skill.skillAttackDistance;
            this.skillDamage = skill.skillDamage;
            this.skillDamageInterval = skill.skillDamageInterval;
            this.skillDurationTime = skill.skillDurationTime;
            this.skillPrefabName = skill.skillPrefabName;
            this.attackType = skill.attackType;
            this.damageMode = damageModeCreate(damageMode);
            this.skillAttackTargetTags = skill.skillAttackTargetTags;

            this.aimPoint = skill.aimPoint;
            this.summonCount = skill.summonCount;
            this.summonNum = skill.summonNum;
            this.SummonType = skill.SummonType;
            this.summonInterval = skill.summonInterval;
            this.Attribute = skill.Attribute;
            // Same level mapping as the other overload, applied to the source skill's animation
            // name.
            switch (skill.skillAnimationName)
            {
                case "瞬发技能":
                    skillLevel = 1;
                    break;
                case "快发技能":
                    skillLevel = 2;
                    break;
                case "慢发技能":
                    skillLevel = 3;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every token must end with "+". For example, "A+B+" yields A and B, while in "A+B" the
        /// trailing B is dropped. An empty string yields an empty list.
        /// </summary>
        public List<DamageMode> damageModeCreate(string damageMode)
        {
            List<string> temp = new List<string>();
            List<DamageMode> ConcreteDamageMode = new List<DamageMode>();
            string temp2 = "";
            while (damageMode.IndexOf("+") >= 0)
            {
                temp2 = damageMode.Substring(0, damageMode.IndexOf("+"));
                temp.Add(temp2);
                // Replace removes every copy of the token, so repeated tokens appear only once.
                damageMode = damageMode.Replace(temp2 + "+", "");
            }
            foreach (string item in temp)
            {
                // Enum.Parse throws ArgumentException for a token that is not a DamageMode name.
                ConcreteDamageMode.Add((DamageMode)System.Enum.Parse(typeof(DamageMode), item));
            }
            return ConcreteDamageMode;
        }
        public int summonCount = 1;
        public int summonNum = 1;
    }
}
