/*
 * Equipment extends Item with flat stats, elemental values, a slot type and set-related numbers,
 * all copied in by the constructor, and it can roll up to five random lines. Each getcitiao method
 * picks a type from 1 to 9, rolls a value in that type's range and hands the value to zidian.Zd.
 * It then reads the text keyed by the type from zidian.CommonDictionary and clears that
 * dictionary. The second to fifth rolls are gated by quality, so rarer items get more lines. Each
 * result is returned as an Item.ct and also left in the matching Citiao, citiaoshuzhi and
 * citiaoneirong fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class Equipment : Item
{
    public enum EquipmentType
    {
        helmet, //头盔
        armor,  //盔甲
        weapon, //武器
        shield, //盾牌
        necklace,//项链
        ring,   //戒指
    }

    private Dictionary<string, int> dictionary = new Dictionary<string, int>();
    private Dictionary<List<int>, string> dic = new Dictionary<List<int>, string>();
    /// <summary>
    /// Last rolled value of each line; public, overwritten each time the matching getcitiao runs,
    /// and left unchanged when quality skips that line.
    /// </summary>
    public int citiaoshuzhi1, citiaoshuzhi2, citiaoshuzhi3, citiaoshuzhi4, citiaoshuzhi5;

    /// <summary>
    /// Last text of each line; null until a lookup in zidian.CommonDictionary finds the type.
    /// </summary>
    private string citiaoneirong1,citiaoneirong2, citiaoneirong3, citiaoneirong4, citiaoneirong5;
    public int Attack { get; set; }
    public int Defensive { get; set; }
    public int Shield { get; set; }
    public int Hp { get; set; }
    public float Fire { get; set; }
    public float Ice { get; set; }
    public float Electricity { get; set; }
    public float Light { get; set; }
    public float Wind { get; set; }
    public EquipmentType EquipType { get; set; }//装备类型
    /// <summary>
    /// 词条范围
    /// </summary>
    public int Citiao1 { get; set; }
    public int Citiao2 { get; set; }
    public int Citiao3 { get; set; }
    public int Citiao4 { get; set; }
    public int Citiao5 { get; set; }

    public int hand { get; set; }
    public string img { get; set; }
    public string tzname { get; set; }
    public int tzid { get; set; }
    public int tzmax { get; set; }
    public int tznow { get; set; }
    public int t { get; set; }

    public Player.WeaponType weaponType { get; set; }

    /// <summary>
    /// One instance per item, shared by all five rolls; each roll clears its CommonDictionary after
    /// reading, so the next roll does not see this roll's entries.
    /// </summary>
    private Dic zidian= new Dic();

    /// <summary>
    /// The first six arguments go to Item and the rest are copied one for one; the Citiao values
    /// given here are replaced as soon as the matching getcitiao runs.
    /// </summary>
    public Equipment(int id, string name, ItemType itemType, ItemQuality quality, string description, string image,
        int attack, int defensive, int shield, int hp, float fire, float ice, float electricity, float light,
        float wind, EquipmentType EquipType, int citiao1, int citiao2, int citiao3,
        int citiao4, int citiao5,int hand,string img,string tzname, int tzid, int tzmax, int tznow,int t, Player.WeaponType weaponType) : base(id, name, itemType, quality, description, image)
    {
        Attack = attack;
        Defensive = defensive;
        Shield = shield;
        Hp = hp;
        Fire = fire;
        Ice = ice;
        Electricity = electricity;
        Light = light;
        Wind = wind;
        this.EquipType = EquipType;
        Citiao1 = citiao1;
        Citiao2 = citiao2;
        Citiao3 = citiao3;
        Citiao4 = citiao4;
        Citiao5 = citiao5;
        this.hand= hand;
        this.img = img;
        this.tzname = tzname;
        this.tzid = tzid;
        this.tzmax = tzmax;
        this.tznow = tznow;
        this.t = t;
        this.weaponType = weaponType;
    }

    /// <summary>
    /// 用于显示物品信息
    /// </summary>
    public override string ToString()
    {
        // Concatenates with no separators and writes enums by name: ID 3, Name Sword, Equipment,
        // epic and Image s1 give "3SwordEquipmentepics1".
        return "" + ID + Name + itemType + quality + Image;
    }

    public override ct getcitiao1()
    {
        // Unity's int Random.Range excludes its upper bound, so the type is 1 to 9 and every value
        // has a case below.
        Citiao1 = Random.Range(1, 10); //随机词条
        switch (Citiao1)   //根据词条的类型，决定词条的范围
        {
            // Value ranges with the upper bound excluded: types 1 and 2 give 15 to 50, type 3
            // gives 15 to 25, types 4 to 7 give 30 to 50, and types 8 and 9 give 50 to 100. For
            // example, type 3 can roll at most 25.
            case 1:citiaoshuzhi1= Random.Range(15, 51);
                zidian.Zd(citiaoshuzhi1);
                break;
            case 2:citiaoshuzhi1 = Random.Range(15, 51);//在固定区间随机
                zidian.Zd(citiaoshuzhi1);
                break;
            case 3:citiaoshuzhi1=Random.Range(15, 26);
                zidian.Zd(citiaoshuzhi1);
                break;
            case 4:citiaoshuzhi1=Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi1);
                break;
            case 5:
                citiaoshuzhi1 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi1);
                break;
            case 6:
                citiaoshuzhi1 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi1);
                break;
            case 7:
                citiaoshuzhi1 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi1);
                break;
            case 8:
                citiaoshuzhi1 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi1);
                break;
            case 9:
                citiaoshuzhi1 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi1);
                break;
        }

        // When the type is not a key, citiaoneirong1 keeps its earlier text, which is null on the
        // first roll, and the returned ct carries that text.
        if (zidian.CommonDictionary.ContainsKey(Citiao1))//获取字典里对应的词条
        {
            
            citiaoneirong1 = zidian.CommonDictionary[Citiao1];
        }
        // Clearing here keeps this roll's entries out of the next getcitiao call, which uses the
        // same zidian.
        zidian.CommonDictionary.Clear();
        dictionary.Clear();
        dic.Clear();
        // Returns the text, the value in citiaoshuzhi1 and the type. Example: type 8 with a roll of 73 gives
        // value 73, type 8.
        return new ct(citiaoneirong1, citiaoshuzhi1, Citiao1);
    }

    public override ct getcitiao2()
    {
        // Uncommon and better get a second line. A common item gets an empty ct of type 0, and
        // Citiao2 and citiaoshuzhi2 keep their old values.
        if (quality == ItemQuality.common) { return new ct("", 0, 0); }
        Citiao2 = Random.Range(1, 10); //随机词条
        // Same type draw and value ranges as getcitiao1, stored in Citiao2 and citiaoshuzhi2.
        switch (Citiao2)    //根据词条的类型，决定词条的范围
        {
            case 1: citiaoshuzhi2 = Random.Range(15, 51);
                zidian.Zd(citiaoshuzhi2);
                break;
            case 2:
                citiaoshuzhi2 = Random.Range(15, 51);//在固定区间随机
                zidian.Zd(citiaoshuzhi2);
                break;
            case 3:
                citiaoshuzhi2 = Random.Range(15, 26);
                zidian.Zd(citiaoshuzhi2);
                break;
            case 4:
                citiaoshuzhi2 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi2);
                break;
            case 5:
                citiaoshuzhi2 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi2);
                break;
            case 6:
                citiaoshuzhi2 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi2);
                break;
            case 7:
                citiaoshuzhi2 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi2);
                break;
            case 8:
                citiaoshuzhi2 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi2);
                break;
            case 9:
                citiaoshuzhi2 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi2);
                break;
        }

        // A type missing from the dictionary keeps the previous citiaoneirong2 text.
        if (zidian.CommonDictionary.ContainsKey(Citiao2))//获取字典里对应的词条
        {

            citiaoneirong2 = zidian.CommonDictionary[Citiao2];
        }
        zidian.CommonDictionary.Clear();
        dictionary.Clear();
        // Rolled types run from 1 to 9, so a caller can tell a real second line from a skipped one
        // by CtType.
        return new ct(citiaoneirong2, citiaoshuzhi2, Citiao2);
    }

    /// <summary>
    /// Same roll as the first line. The value is stored in citiaoshuzhi3, the type in Citiao3.
    /// </summary>
    public override ct getcitiao3()
    {
        // Returns before rolling for common and uncommon, so a third line needs epic or better;
        // the empty ct has type 0, which no roll yields.
        if (quality == ItemQuality.common || quality == ItemQuality.uncommon) { return new ct("", 0, 0); }

        Citiao3 = Random.Range(1, 10); //随机词条
        switch (Citiao3)    //根据词条的类型，决定词条的范围
        {
            case 1: citiaoshuzhi3 = Random.Range(15, 51);
                zidian.Zd(citiaoshuzhi3);
                break;
            case 2:
                citiaoshuzhi3 = Random.Range(15, 51);//在固定区间随机
                zidian.Zd(citiaoshuzhi3);
                break;
            case 3:
                citiaoshuzhi3 = Random.Range(15, 26);
                zidian.Zd(citiaoshuzhi3);
                break;
            case 4:
                citiaoshuzhi3 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi3);
                break;
            case 5:
                citiaoshuzhi3 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi3);
                break;
            case 6:
                citiaoshuzhi3 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi3);
                break;
            case 7:
                citiaoshuzhi3 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi3);
                break;
            case 8:
                citiaoshuzhi3 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi3);
                break;
            case 9:
                citiaoshuzhi3 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi3);
                break;
        }

        // As in the other rolls, a missing key leaves citiaoneirong3 unchanged.
        if (zidian.CommonDictionary.ContainsKey(Citiao3))//获取字典里对应的词条
        {

            citiaoneirong3 = zidian.CommonDictionary[Citiao3];
        }
        zidian.CommonDictionary.Clear();
        dictionary.Clear();
        return new ct(citiaoneirong3, citiaoshuzhi3, Citiao3);
    }

    public override ct getcitiao4()
    {
        // Also skips epic, so the fourth roll happens only for legend and unique items.
        if (quality == ItemQuality.common || quality == ItemQuality.uncommon || quality == ItemQuality.epic) { return new ct("", 0, 0); }

        // Same draw and ranges as the earlier rolls; for example, 50 is the lowest value a type 8
        // roll can give.
        Citiao4 = Random.Range(1, 10); //随机词条
        switch (Citiao4)    //根据词条的类型，决定词条的范围
        {
            case 1: citiaoshuzhi4 = Random.Range(15, 51);
                zidian.Zd(citiaoshuzhi4);
                break;
            case 2:
                citiaoshuzhi4 = Random.Range(15, 51);//在固定区间随机
                zidian.Zd(citiaoshuzhi4);
                break;
            case 3:
                citiaoshuzhi4 = Random.Range(15, 26);
                zidian.Zd(citiaoshuzhi4);
                break;
            case 4:
                citiaoshuzhi4 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi4);
                break;
            case 5:
                citiaoshuzhi4 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi4);
                break;
            case 6:
                citiaoshuzhi4 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi4);
                break;
            case 7:
                citiaoshuzhi4 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi4);
                break;
            case 8:
                citiaoshuzhi4 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi4);
                break;
            case 9:
                citiaoshuzhi4 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi4);
                break;
        }

        // Looks up the text by type and falls back to the previous citiaoneirong4 when the key is
        // absent.
        if (zidian.CommonDictionary.ContainsKey(Citiao4))//获取字典里对应的词条
        {

            citiaoneirong4 = zidian.CommonDictionary[Citiao4];
        }
        zidian.CommonDictionary.Clear();
        dictionary.Clear();
        return new ct(citiaoneirong4, citiaoshuzhi4, Citiao4);
    }

    public override ct getcitiao5()
    {
        // Only unique passes, so common items get one line, uncommon two, epic three, legend four
        // and unique five; the skipped rolls come back as empty type-0 ct.
        if (quality == ItemQuality.common || quality == ItemQuality.uncommon || quality == ItemQuality.epic || quality == ItemQuality.legend) { return new ct("", 0, 0); }

        // Type and value follow the shared ranges and land in Citiao5 and citiaoshuzhi5.
        Citiao5 = Random.Range(1, 10); //随机词条
        switch (Citiao5)    //根据词条的类型，决定词条的范围
        {
            case 1: citiaoshuzhi5 = Random.Range(15, 51);
                zidian.Zd(citiaoshuzhi5);
                break;
            case 2:
                citiaoshuzhi5 = Random.Range(15, 51);//在固定区间随机
                zidian.Zd(citiaoshuzhi5);
                break;
            case 3:
                citiaoshuzhi5 = Random.Range(15, 26);
                zidian.Zd(citiaoshuzhi5);
                break;
            case 4:
                citiaoshuzhi5 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi5);
                break;
            case 5:
                citiaoshuzhi5 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi5);
                break;
            case 6:
                citiaoshuzhi5 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi5);
                break;
            case 7:
                citiaoshuzhi5 = Random.Range(30, 51);
                zidian.Zd(citiaoshuzhi5);
                break;
            case 8:
                citiaoshuzhi5 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi5);
                break;
            case 9:
                citiaoshuzhi5 = Random.Range(50, 101);
                zidian.Zd(citiaoshuzhi5);
                break;
        }

        if (zidian.CommonDictionary.ContainsKey(Citiao5))//获取字典里对应的词条
        {

            citiaoneirong5 = zidian.CommonDictionary[Citiao5];
        }
        // Cleared for the same reason as in the other rolls.
        zidian.CommonDictionary.Clear();
        dictionary.Clear();
        // The fifth line's text, value and type, also kept in the fields for later reads.
        return new ct(citiaoneirong5, citiaoshuzhi5, Citiao5);
    }

}
