/*
 * Holds the item data that Equipment and Scroll inherit: identity, type, quality, description and
 * image, plus a tooltip built from name, quality color and description. The five virtual getcitiao
 * methods return null here, so only subclasses that override them produce lines.
 */
using UnityEngine;

public class Item
{
    public enum ItemQuality
    {
        common,//普通color
        uncommon, //不常见color
        epic, //史诗color
        legend,  //传说
        unique,  //独一无二
    }
    public enum ItemType
    {
        Scroll,   //技能卷轴
        Equipment,//装备
    }

    public int ID { get; set; }
    public string Name { get; set; }
    public ItemType itemType { get; set; }
    public ItemQuality quality { get; set; }
    public string Description { get; set; }//描述
    public string Image { get; set; }


    /// <summary>
    /// 必须实现构造函数
    /// </summary>
    public Item()
    {
        ID = -1;//外联的意思
    }
    /// <summary>
    /// 外联
    /// </summary>
    /// <param name="id">外联数据库ID</param>
    public Item(int id, string name,ItemType itemType ,ItemQuality quality,string description, string image)
    {
        ID = id;
        Name = name;
        this.itemType = itemType;
        this.quality = quality;
        Description = description;
        Image = image;
    }

    public virtual ct getcitiao1() { return null; }
    public virtual ct getcitiao2() { return null; }
    public virtual ct getcitiao3() { return null; }
    public virtual ct getcitiao4() { return null; }
    public virtual ct getcitiao5() { return null; }

    /// <summary>
    /// 用于生成悬浮框
    /// </summary>
    public virtual string GetToolTipText()
    {
        string colorString = "";
        switch (quality)
        {
            case ItemQuality.common:
                colorString = "black";
                break;
            case ItemQuality.uncommon:
                colorString = "blue";
                break;
            case ItemQuality.epic:
                colorString = "purple";
                break;
            case ItemQuality.legend:
                colorString = "Orange";
                break;
            case ItemQuality.unique:
                colorString = "red";
                break;
            // Reached only by a value outside the enum, which leaves the color string empty.
            default:
                break;
        }

        // {1} is the color and {0} the name, so an epic item named Ring gives
        // "<color=purple>Ring</color>", then a newline and the description.
        return string.Format("<color={1}>{0}</color>\n{2}", Name, colorString, Description);
    }

    public string GetImg()
    {
        return Image;
    }
    

    /// <summary>
    /// One rolled line: Ct is its text, ctnum its value and CtType its type, and Equipment uses
    /// type 0 for an empty line.
    /// </summary>
    public class ct
    {
        public string Ct { get; set; }
        public int ctnum { get; set; }
        public int CtType { get; set; }
        public ct(string Ct,int ctnum,int ctType)
        {
            this.Ct = Ct;
            this.ctnum = ctnum;
            CtType = ctType;
        }
    }
}
