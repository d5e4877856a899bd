/// <summary>
/// 物品: one rolled piece of equipment. It keeps the bonus lines rolled for it: the types in
/// Citiao1..5, the values in ctnunm1..5 and the texts for its tooltip.
/// </summary>
public class wupin : Equipment
{
    public string Ct1 { get; set; }
    public string Ct2 { get; set; }
    public string Ct3 { get; set; }
    public string Ct4 { get; set; }
    public string Ct5 { get; set; }
    public int num { get; set; }
    public int ctnunm1 { get; set; }
    public int ctnunm2 { get; set; }
    public int ctnunm3 { get; set; }
    public int ctnunm4 { get; set; }
    public int ctnunm5 { get; set; }

    public wupin(int id, string name, ItemType itemType, ItemQuality quality, string description, string image,
        int attack, int defensive, int shield, int hp, float fire, float ice, float electricity, float light,
        float wind, EquipmentType EquipType, int citiao1, int citiao2, int citiao3, int citiao4, int citiao5,
        string ct1, string ct2, string ct3, string ct4, string ct5, int num, int ctnunm1, int ctnunm2, int ctnunm3,
        int ctnunm4, int ctnunm5, int hand, string img, string tzname, int tzid, int tzmax, int tznow, int t,
        Player.WeaponType weaponType) : base(id, name, itemType, quality, description, image, attack, defensive, shield,
        hp, fire, ice, electricity, light, wind, EquipType, citiao1, citiao2, citiao3, citiao4, citiao5, hand, img,
        tzname, tzid, tzmax, tznow, t, weaponType)
    {
        Ct1 = ct1;
        Ct2 = ct2;
        Ct3 = ct3;
        Ct4 = ct4;
        Ct5 = ct5;
        this.num = num;
        this.ctnunm1 = ctnunm1;
        this.ctnunm2 = ctnunm2;
        this.ctnunm3 = ctnunm3;
        this.ctnunm4 = ctnunm4;
        this.ctnunm5 = ctnunm5;
    }

    /// <summary>
    /// 用于生成悬浮框: the item's text, then one line for each rolled bonus line.
    /// </summary>
    public override string GetToolTipText()
    {
        string text = base.GetToolTipText();
        foreach (string ct in new[] { Ct1, Ct2, Ct3, Ct4, Ct5 })
        {
            if (!string.IsNullOrEmpty(ct))
            {
                text += "\n" + ct;
            }
        }
        return text;
    }
}
