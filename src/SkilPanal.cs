/*
 * Lazily finds the skill bar as a singleton and, in Start, hides the second half of its SkillSlot
 * children. isrightslot returns the slot whose item UI at child 1 has the given item's ID.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//技能栏
public class SkilPanal : Inventory 
{
    private static SkilPanal _instence;

    //技能栏技能
    protected SkillSlot[] skillList;
	
    //得到技能栏格子组
    public SkillSlot[] SkillList
    {
        get { return skillList; }
        set { skillList = value; }
    }

    public static SkilPanal Instence
    {
        get
        {
            if (_instence == null)
            {
                // Needs an object named SkillPanal in the scene; the result is cached after the
                // first access.
                _instence = GameObject.Find("SkillPanal").GetComponent<SkilPanal>();
            }
            return _instence;
        }
    }

    public override void Start()
    {
        SkillList = GetComponentsInChildren<SkillSlot>();

        for (int i = 0; i < SkillList.Length; i++)
        {
            // With 8 slots, indexes 4 to 7 are hidden; with 5, integer division gives 2, so
            // indexes 2 to 4 are hidden.
            if (i >= (SkillList.Length) / 2)
			{
                SkillList[i].gameObject.SetActive(false);
            }
        }
    }

    //判断该物品的技能是否被技能栏装备
    public SkillSlot isrightslot(Item item)
    {
        foreach (SkillSlot skillSlot in SkillList)
        {
            if (skillSlot.transform.childCount > 1)
            {
                if (skillSlot.transform.GetChild(1).GetComponent<ItemUI>().Item.ID == item.ID)
                {
                    return skillSlot;
                }
            }
        }
        return null;
    }
}
