/*
 * Maps suit names to gameplay effects and turns those effects on or off. Start builds four lookup
 * tables. A suit name leads to a list of handler methods, and each handler leads to the suit event
 * type it listens on. OpenSuitEquipment subscribes each listed handler through EventManager under
 * its event type, and CloseSuitEquipment unsubscribes them; both also toggle any effect components
 * tied to the name. Every handler shares one signature: it takes the owner, the target, a value,
 * an effect string and an on/off flag, and it returns a possibly changed value with a flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static EventManager;

public class SuitEquipment : MonoSingleton<SuitEquipment>
{
    /// <summary>
    /// Effect components found under the child transform in Start, keyed by name. Handlers and
    /// SuitActionScript reach them by these keys.
    /// </summary>
    Dictionary<string, SuitActionedScript> SAS;
    /// <summary>
    /// Handler to event type. Keys are delegates made from method groups, and C# delegate equality
    /// compares target and method. So a separately created delegate for the same method, as stored
    /// in SuitType, still finds its entry here.
    /// </summary>
    Dictionary<SuitEquipmentEventHandler, SuitEventType> EquipmentEvent;
    /// <summary>
    /// Suit name to the handlers that suit enables. Each suit here lists exactly one handler.
    /// </summary>
    Dictionary<string, List<SuitEquipmentEventHandler>> SuitType;
    /// <summary>
    /// Suit name to effect components that are enabled or disabled with the suit. The only entry,
    /// "三级", has no SuitType entry, so that name only toggles its component.
    /// </summary>
    Dictionary<string, List<SuitActionedScript>> SuitActionScript;
    /// <summary>
    /// Display text per suit name, returned by GetElement. Some values carry leading and trailing
    /// spaces.
    /// </summary>
    Dictionary<string, string> SuitElement = new()
    {
        { "白银","受击范围反伤"},
        { "镀金","攻击高血高伤"},
        { "黄金"," 攻击带雷伤 "},
        { "独角"," 攻击低血高伤 "},
        { "炎魔"," 攻击对满血伤害翻倍 "},
        { "十字军"," 击杀后回血 "},
        { "维京"," 攻击对低血高伤 "},
        { "海盗"," 攻击盾满高伤 "},
        { "海盗船长"," 技能刷新冲刺 "},
        { "骷髅"," 物理伤害吸血 "},
        { "狼人"," 技能对满血伤害翻倍 "},
        { "熔岩巨人"," 技能对受控高伤 "},
        { "融核巨人"," 技能对低血高伤 "},
        { "牛仔"," 技能低血高伤 "},
        { "吟游诗人"," 技能高血高伤 "},
        { "鬼武士"," 技能盾满高伤 "},
        { "野武士"," 受击概率范围晕敌 "},
        { "雷武士"," 受到雷属性伤害减免 "},
        { "炎武士"," 受到火属性伤害减免 "},
        { "紫绝地武士"," 受到全属性伤害减半 "},
        { "绿绝地武士"," 受到物理伤害减免 "},
        { "红绝地武士"," 受控时无敌 "},
        { "宇航员"," 增加盾值上限参数 "},
        { "黑巫师"," 降血上限增盾上限参数 "},
        { "白巫师"," 增加移动速度参数 "}
    };
    /// <summary>
    /// Fills every table except SuitElement. OpenSuitEquipment, CloseSuitEquipment and GetSuitType
    /// read them, so calling those before Start throws or returns null. The child "装备效果脚本" must
    /// exist, or Find returns null and the GetComponent calls throw.
    /// </summary>
    private void Start()
    {
        Transform effectTrans = transform.Find("装备效果脚本");
        SAS = new()
        {
            { "冰冻光环" , effectTrans.GetComponent<冰冻光环>() },
            { "烈焰光环" , effectTrans.GetComponent<烈焰光环>() },
            { "落雷光环" , effectTrans.GetComponent<落雷光环>() },
            { "伤害累计_补满护盾", effectTrans.GetComponent<伤害累计_补满护盾>() }
        };
        EquipmentEvent = new(){
            //受击中
            {受控时无敌, SuitEventType.OnDamageEvent},
            {受到全属性伤害减半, SuitEventType.OnDamageEvent},
            {受到物理伤害减免,SuitEventType.OnDamageEvent},
            {受到火属性伤害减免, SuitEventType.OnDamageEvent},
            {受到冰属性伤害减免, SuitEventType.OnDamageEvent},
            {受到风属性伤害减免, SuitEventType.OnDamageEvent},
            {受到雷属性伤害减免, SuitEventType.OnDamageEvent},
            {受到光属性伤害减免, SuitEventType.OnDamageEvent},
            {受击范围反伤, SuitEventType.OnDamageEvent},
            {受击概率范围晕敌, SuitEventType.OnDamageEvent},
            {免疫非真伤, SuitEventType.OnDamageEvent},
            //技能
            {技能对满血伤害翻倍, SuitEventType.SkillDamageEvent},
            {技能对受控高伤, SuitEventType.SkillDamageEvent},
            {技能对低血高伤, SuitEventType.SkillDamageEvent},
            {技能低血高伤, SuitEventType.SkillDamageEvent},
            {技能高血高伤, SuitEventType.SkillDamageEvent},
            {技能盾满高伤, SuitEventType.SkillDamageEvent},
            {技能伤害累计_补满护盾, SuitEventType.EndSkillDamageEvent},
            //攻击
            {攻击带雷伤, SuitEventType.AttackEvent},
            {攻击对满血伤害翻倍, SuitEventType.AttackEvent},
            {攻击对受控高伤, SuitEventType.AttackEvent},
            {攻击对低血高伤, SuitEventType.AttackEvent},
            {攻击低血高伤, SuitEventType.AttackEvent},
            {攻击高血高伤, SuitEventType.AttackEvent},
            {攻击盾满高伤, SuitEventType.AttackEvent},
            {攻击减少一秒翻滚冷却, SuitEventType.AttackEvent},
            {物理伤害吸血, SuitEventType.EndAttackEvent},
            {攻击伤害累计_补满护盾, SuitEventType.EndAttackEvent},
            //冲刺
            {技能刷新冲刺, SuitEventType.SkillEvent},
            //击杀
            {击杀后回血, SuitEventType.KillEnemyEvent},
            //其他
            {增加盾值上限参数,SuitEventType.JustOnce },
            {增加移动速度参数,SuitEventType.JustOnce },
            {减少翻滚冷却参数,SuitEventType.JustOnce },
            {降血上限增盾上限参数,SuitEventType.JustOnce }
        };
        SuitType = new(){
            {"白银",new(){ 受击范围反伤}},
            {"镀金",new(){攻击高血高伤}},
            {"黄金",new(){攻击带雷伤}},
            {"独角",new(){攻击低血高伤}},
            {"炎魔",new(){攻击对满血伤害翻倍}},
            {"十字军",new(){击杀后回血 }},
            {"维京",new(){攻击对低血高伤}},
            {"海盗",new(){攻击盾满高伤}},
            {"海盗船长",new(){技能刷新冲刺}},
            {"骷髅",new(){物理伤害吸血}},
            {"狼人",new(){技能对满血伤害翻倍}},
            {"熔岩巨人",new(){技能对受控高伤}},
            {"融核巨人",new(){技能对低血高伤}},
            {"牛仔",new(){技能低血高伤}},
            {"吟游诗人",new(){技能高血高伤}},
            {"鬼武士",new(){技能盾满高伤}},
            {"野武士",new(){受击概率范围晕敌}},
            {"雷武士",new(){受到雷属性伤害减免}},
            {"炎武士",new(){受到火属性伤害减免}},
            {"紫绝地武士",new(){受到全属性伤害减半}},
            {"绿绝地武士",new(){受到物理伤害减免}},
            {"红绝地武士",new(){受控时无敌}},
            {"宇航员",new(){增加盾值上限参数}},
            {"黑巫师",new(){降血上限增盾上限参数}},
            {"白巫师",new(){增加移动速度参数}}
        };
        // Reads SAS, so it must stay after SAS is built.
        SuitActionScript = new(){
            {"三级",new(){ SAS["落雷光环"] }}
        };
    }
    /// <summary>
    /// Ignores the incoming value and always deals a fixed 30 "Electricity" damage to the target,
    /// with this object as the source, then returns 30.
    /// </summary>
    private (int, bool) 攻击带雷伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        target.GetComponent<EntityStatus>().OnDamage(30, transform, "Electricity", 1);
        return (30, false);
    }
    /// <summary>
    /// Decrements the countdown on this object's PlayerInputController, not the owner's, by one on
    /// each attack.
    /// </summary>
    private (int, bool) 攻击减少一秒翻滚冷却(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        transform.GetComponent<PlayerInputController>().冲刺缓冲倒计时--;
        return (0, false);

    }
    /// <summary>
    /// Doubles the value only when the target's HP equals MaxHP exactly. For example, 40 becomes 80
    /// against a target at 100/100 and stays 40 at 99/100.
    /// </summary>
    private (int, bool) 攻击对满血伤害翻倍(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        EntityStatus entityStatus = target.GetComponent<EntityStatus>();
        if (entityStatus.HP == entityStatus.MaxHP)
        {
            val *= 2;
        }
        return (val, true);
    }
    /// <summary>
    /// Doubles the value when the target is stunned or frozen, and either state is enough.
    /// </summary>
    private (int, bool) 攻击对受控高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        EntityStatus entityStatus = target.GetComponent<EntityStatus>();
        if (entityStatus.IsVertigo || entityStatus.IsFrozen)
        {
            val *= 2;
        }
        return (val, true);
    }
    /// <summary>
    /// Adds val times the target's missing-HP fraction. Example: val 100 against a target at 25/100
    /// gives 100 + (int)(100 × 0.75) = 175. At full HP it adds nothing, and at 0 HP it doubles.
    /// </summary>
    private (int, bool) 攻击对低血高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        EntityStatus entityStatus = target.GetComponent<EntityStatus>();
        val += (int)(val * 1f * (1 - (float)entityStatus.HP / entityStatus.MaxHP));
        return (val, true);
    }
    /// <summary>
    /// Same formula as above, but uses the owner Player's HP. With the owner at 40/100, val 50
    /// becomes 50 + 30 = 80.
    /// </summary>
    private (int, bool) 攻击低血高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        val += (int)(val * 1f * (1 - (float)player.HP / player.MaxHP));
        return (val, true);
    }
    /// <summary>
    /// Adds val times the owner's remaining-HP fraction, so a full-health owner doubles the value.
    /// Example: at 80/100, val 100 becomes 180.
    /// </summary>
    private (int, bool) 攻击高血高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        val += (int)(val * 1f * ((float)player.HP / player.MaxHP));
        return (val, true);
    }
    /// <summary>
    /// Adds a flat 30 when the owner's Shield has reached or passed realShield, whatever the base
    /// value.
    /// </summary>
    private (int, bool) 攻击盾满高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        if (player.Shield >= player.realShield)
        {
            val += 30;
        }
        return (val, true);
    }
    /// <summary>
    /// Heals this object's EntityStatus by the full value, only for "Physics" damage above zero.
    /// The returned value is unchanged.
    /// </summary>
    private (int, bool) 物理伤害吸血(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (effect.Equals("Physics") && val > 0)
        {
            transform.GetComponent<EntityStatus>().HP += val;
        }
        return (val, false);
    }
    /// <summary>
    /// Passes each attack's value to the shared accumulator component and returns it unchanged. The
    /// skill variant below feeds the same component.
    /// </summary>
    private (int, bool) 攻击伤害累计_补满护盾(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        SAS["伤害累计_补满护盾"].更新数据(val);
        return (val, false);
    }
    /// <summary>
    /// Skill counterpart of the attack version: it doubles only when the target is at exactly full
    /// HP.
    /// </summary>
    private (int, bool) 技能对满血伤害翻倍(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        EntityStatus entityStatus = target.GetComponent<EntityStatus>();
        if (entityStatus.HP == entityStatus.MaxHP)
        {
            val *= 2;
        }
        return (val, true);
    }
    /// <summary>
    /// Doubles skill damage against a stunned or frozen target.
    /// </summary>
    private (int, bool) 技能对受控高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        EntityStatus entityStatus = target.GetComponent<EntityStatus>();
        if (entityStatus.IsVertigo || entityStatus.IsFrozen)
        {
            val *= 2;
        }
        return (val, true);
    }
    /// <summary>
    /// Example: val 60 against a target at 50/100 gives 60 + 30 = 90.
    /// </summary>
    private (int, bool) 技能对低血高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        EntityStatus entityStatus = target.GetComponent<EntityStatus>();
        val += (int)(val * 1f * (1 - (float)entityStatus.HP / entityStatus.MaxHP));
        return (val, true);
    }
    /// <summary>
    /// Scales by the owner's missing HP. At 20/100, val 100 becomes 180.
    /// </summary>
    private (int, bool) 技能低血高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        val += (int)(val * 1f * (1 - (float)player.HP / player.MaxHP));
        return (val, true);
    }
    /// <summary>
    /// Scales by the owner's remaining HP. At 100/100, val 100 becomes 200.
    /// </summary>
    private (int, bool) 技能高血高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        val += (int)(val * 1f * ((float)player.HP / player.MaxHP));
        return (val, true);
    }
    /// <summary>
    /// Adds a flat 30 to skill damage when the owner's shield is full.
    /// </summary>
    private (int, bool) 技能盾满高伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        if (player.Shield >= player.realShield)
        {
            val += 30;
        }
        return (val, true);
    }
    /// <summary>
    /// Sets this object's countdown to zero, so the next dash is available at once. The value
    /// passes through unchanged.
    /// </summary>
    private (int, bool) 技能刷新冲刺(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        GetComponent<PlayerInputController>().冲刺缓冲倒计时 = 0;
        return (val, true);
    }
    private (int, bool) 技能伤害累计_补满护盾(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        SAS["伤害累计_补满护盾"].更新数据(val);
        return (val, false);
    }
    /// <summary>
    /// Reflects half of the received value to every living Enemy, Boss or Elite within radius 1.5
    /// of this object, using the same effect string. It returns the sum of the first items that
    /// OnDamage returns. Example: val 41 sends (int)20.5 = 20 to each. It returns 0 when nothing
    /// qualifies.
    /// </summary>
    private (int, bool) 受击范围反伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        int damageNum = 0;
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 1.5f);
        if (colliders == null || colliders.Length == 0)
        {
            return (0, false);
        }
        // Keeps colliders whose tag is one of the three enemy tags and whose EntityStatus HP is
        // above zero.
        colliders = ArrayHelper.FindAll(colliders, new FindHandler<Collider2D>((Collider2D c) =>
        {
            return Array.IndexOf(new string[] { "Enemy", "Boss", "Elite" }, c.tag) >= 0 && c.gameObject.GetComponent<EntityStatus>().HP > 0;
        }));
        if (colliders == null || colliders.Length == 0)
        {
            return (0, false);
        }
        foreach (var c in colliders)
        {
            damageNum += c.GetComponent<EntityStatus>().OnDamage((int)(val * 0.5f), transform, effect, 1).Item1;
        }
        return (damageNum, false);
    }
    /// <summary>
    /// Random.Range(0, 10) on ints yields 0 to 9, so "&lt; 2" fires on 2 of 10 outcomes, a 20%
    /// chance per hit. On success, every living enemy-tagged collider within 0.3 gets a
    /// VertigoBuff. The return is the count stunned, which is 0 on a miss.
    /// </summary>
    private (int, bool) 受击概率范围晕敌(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        int rate = 2;
        List<Collider2D> collider2Ds = new();
        if (UnityEngine.Random.Range(0, 10) < rate)
        {
            Collider2D[] blockTriggers = Physics2D.OverlapCircleAll(transform.position, 0.3f);
            if (blockTriggers == null || blockTriggers.Length == 0)
            {
                return (0, false);
            }
            blockTriggers = ArrayHelper.FindAll(blockTriggers, new FindHandler<Collider2D>((Collider2D c) =>
            {
                return Array.IndexOf(new string[] { "Enemy", "Boss", "Elite" }, c.tag) >= 0 && c.gameObject.GetComponent<EntityStatus>().HP > 0;
            }));
            if (blockTriggers == null || blockTriggers.Length == 0)
            {
                return (0, false);
            }
            foreach (var c in blockTriggers)
            {
                c.GetComponent<Skill.BuffManager>().AddBuff(new Skill.VertigoBuff(Skill.BuffContinuousType.Common), null, 0, 5);
                collider2Ds.Add(c);
            }
        }
        return (collider2Ds.Count, false);
    }
    /// <summary>
    /// Cuts "Fire" damage to 80%, truncated toward zero. Example: 33 becomes (int)26.4 = 26. Other
    /// effects pass through. The wind, ice, thunder and light versions below work the same way for
    /// their own effect strings.
    /// </summary>
    private (int, bool) 受到火属性伤害减免(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (effect.Equals("Fire"))
        {
            val = (int)(val * 0.8f);
        }
        return (val, true);
    }
    private (int, bool) 受到风属性伤害减免(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (effect.Equals("Wind"))
        {
            val = (int)(val * 0.8f);
        }
        return (val, true);
    }
    private (int, bool) 受到冰属性伤害减免(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (effect.Equals("Ice"))
        {
            val = (int)(val * 0.8f);
        }
        return (val, true);
    }
    private (int, bool) 受到雷属性伤害减免(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (effect.Equals("Electricity"))
        {
            val = (int)(val * 0.8f);
        }
        return (val, true);
    }
    private (int, bool) 受到光属性伤害减免(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (effect.Equals("Light"))
        {
            val = (int)(val * 0.8f);
        }
        return (val, true);
    }
    /// <summary>
    /// Halves every effect except "Physics" and "Real", using integer division, so 7 becomes 3.
    /// </summary>
    private (int, bool) 受到全属性伤害减半(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (!effect.Equals("Physics") && !effect.Equals("Real"))
        {
            val = val / 2;
        }
        return (val, true);
    }
    /// <summary>
    /// Cuts "Physics" damage to 80%. Example: 50 becomes 40.
    /// </summary>
    private (int, bool) 受到物理伤害减免(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (effect.Equals("Physics"))
        {
            val = (int)(val * 0.8f);
        }
        return (val, true);
    }
    /// <summary>
    /// Drops the value to 0 while the owner Player is stunned or frozen, and otherwise passes it
    /// through.
    /// </summary>
    private (int, bool) 受控时无敌(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        if (player.IsVertigo || player.IsFrozen)
        {
            return (0, true);
        }
        return (val, true);
    }
    /// <summary>
    /// Zeroes any damage whose effect is not "Real". No suit in SuitType lists this handler.
    /// </summary>
    private (int, bool) 免疫非真伤(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        if (!effect.Equals("Real"))
        {
            return (0, true);
        }
        return (val, true);
    }
    /// <summary>
    /// Heals the owner a fixed 10 HP per kill, whatever the value is.
    /// </summary>
    private (int, bool) 击杀后回血(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        owner.GetComponent<EntityStatus>().HP += 10;
        return (val, true);
    }
    /// <summary>
    /// The flag chooses apply or revert. True adds 0.5 to ShieldPower and false subtracts the same
    /// amount, so a true call followed by a false call restores the stat. The handlers below follow
    /// the same pattern.
    /// </summary>
    private (int, bool) 增加盾值上限参数(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        if (SubOrUns)
        {
            player.ShieldPower += 0.5f;
        }
        else
        {
            player.ShieldPower -= 0.5f;
        }
        return (val, false);
    }
    /// <summary>
    /// True trades 50 MaxHP for 1 ShieldPower, and false reverses both changes.
    /// </summary>
    private (int, bool) 降血上限增盾上限参数(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        if (SubOrUns)
        {
            player.ShieldPower += 1;
            player.MaxHP -= 50;
        }
        else
        {
            player.ShieldPower -= 1;
            player.MaxHP += 50;
        }
        return (val, false);
    }
    /// <summary>
    /// Adjusts the owner's runSpeed by 0.1 in either direction.
    /// </summary>
    private (int, bool) 增加移动速度参数(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        Player player = owner.GetComponent<Player>();
        if (SubOrUns)
        {
            player.runSpeed += 0.1f;
        }
        else
        {
            player.runSpeed -= 0.1f;
        }
        return (val, false);
    }
    /// <summary>
    /// Lowers the owner's dash cooldown time by 1 when applied and raises it by 1 when reverted. No
    /// suit lists this handler.
    /// </summary>
    private (int, bool) 减少翻滚冷却参数(Transform owner, Transform target, int val = 0, string effect = "", bool SubOrUns = true)
    {
        PlayerInputController player = owner.GetComponent<PlayerInputController>();
        if (SubOrUns)
        {
            player.冲刺缓冲时间 -= 1;
        }
        else
        {
            player.冲刺缓冲时间 += 1;
        }
        return (val, false);
    }
    /// <summary>
    /// Returns the live table rather than a copy, so changes by the caller affect Open and Close.
    /// </summary>
    public Dictionary<string, List<SuitEquipmentEventHandler>> GetSuitType()
    {
        return SuitType;
    }
    /// <summary>
    /// Returns an empty string for unknown suit names.
    /// </summary>
    public string GetElement(string suitName)
    {
        if (SuitElement.ContainsKey(suitName))
        {
            return SuitElement[suitName];
        }
        return "";
    }
    /// <summary>
    /// Unknown names, and handlers missing from EquipmentEvent, are skipped without error. Each
    /// handler is subscribed under its own event type, and the linked components are enabled.
    /// </summary>
    public void OpenSuitEquipment(string suitName)
    {
        if (SuitType.ContainsKey(suitName))
        {
            foreach (var c in SuitType[suitName])
            {
                if (EquipmentEvent.ContainsKey(c))
                {
                    EventManager.instance.SubscribeToSuitEvent(EquipmentEvent[c], c);
                }
            }
        }
        if (SuitActionScript.ContainsKey(suitName))
        {
            foreach (var c in SuitActionScript[suitName])
            {
                c.enabled = true;
            }
        }
    }
    /// <summary>
    /// Mirror of OpenSuitEquipment: it unsubscribes the same handlers under the same event types
    /// and disables the linked components.
    /// </summary>
    public void CloseSuitEquipment(string suitName)
    {
        if (SuitType.ContainsKey(suitName))
        {
            foreach (var c in SuitType[suitName])
            {
                if (EquipmentEvent.ContainsKey(c))
                {
                    EventManager.instance.UnsubscribeToSuitEvent(EquipmentEvent[c], c);
                }
            }
        }
        if (SuitActionScript.ContainsKey(suitName))
        {
            foreach (var c in SuitActionScript[suitName])
            {
                c.enabled = false;
            }
        }
    }
}
