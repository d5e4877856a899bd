/*
 * Stores items into the backpack's child slots. Start caches the Slot and SlotForWep components,
 * and StoreItem routes each item by ID. Below 1000 an item stacks onto a skill slot or a matching
 * slot, or else takes an empty one. From 1000 up it is equipment and goes to a weapon slot or a
 * regular empty slot, never stacking. Wupinchuangjian turns an Equipment into a wupin before
 * storing it, and Ct flattens a wupin's affixes for EqumentSlot.ChangeAttributes.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    //槽位列表
    protected Slot[] slotList;
    protected SlotForWep[] slotsList;
    int num;
    public Slot[] SlotList { get => slotList; set => slotList = value; }
    public SlotForWep[] SlotsList { get => slotsList; set => slotsList = value; }

    // Start is called before the first frame update
    public virtual void Start()
    {
        //获取所有子物体的Slot组件，返回Slot[]
        SlotList = GetComponentsInChildren<Slot>();
        SlotsList = GetComponentsInChildren<SlotForWep>();
        // Hiding comes after both lookups, since GetComponentsInChildren skips inactive objects by
        // default and would otherwise miss slots under these two children.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
    }
    public bool Wupinchuangjian(Item item)
    {
        // The cast assumes an Equipment. num, the count of successful stores so far, is passed
        // into the new wupin and grows only when StoreItem succeeds.
        Equipment equipment = (Equipment)item;
        
        Item.ct ct1 = equipment.getcitiao1(), ct2 = equipment.getcitiao2(), ct3 = equipment.getcitiao3(), ct4 = equipment.getcitiao4(), ct5 = equipment.getcitiao5();
        wupin wupin = new wupin(equipment.ID, equipment.Name, equipment.itemType, equipment.quality, equipment.Description, equipment.Image, equipment.Attack, equipment.Defensive, equipment.Shield, equipment.Hp,equipment.Fire,equipment.Ice,equipment.Electricity,equipment.Light,equipment.Wind,equipment.EquipType,ct1.CtType, ct2.CtType, ct3.CtType, ct4.CtType,ct5.CtType,ct1.Ct, ct2.Ct, ct3.Ct, ct4.Ct, ct5.Ct,num,ct1.ctnum,ct2.ctnum,ct3.ctnum, ct4.ctnum,ct5.ctnum,equipment.hand,equipment.img,equipment.tzname,equipment.tzid,equipment.tzmax,equipment.tznow,equipment.t,equipment.weaponType);
        if (StoreItem(wupin))
        {
            num++;
            return true;
        }
        else
        {
            return false;
        }
    }
    void JOJO()
    {
       
    }
    public List<int> Ct(wupin wupin)
    {
        // Builds ten entries as five code/value pairs, [Citiao1, ctnunm1, Citiao2, ctnunm2, ...],
        // the layout ChangeAttributes walks two at a time.
        List<int> ct = new List<int>();
        ct.Add(wupin.Citiao1);
        ct.Add(wupin.ctnunm1);
        ct.Add(wupin.Citiao2);
        ct.Add(wupin.ctnunm2);
        ct.Add(wupin.Citiao3);
        ct.Add(wupin.ctnunm3);
        ct.Add(wupin.Citiao4);
        ct.Add(wupin.ctnunm4);
        ct.Add(wupin.Citiao5);
        ct.Add(wupin.ctnunm5);
        return ct;
    }
    //储存物品
    public bool StoreItem(Item item)
    {
        if (item == null)
        {
            Debug.LogWarning("该物品不存在");
            return false;
        }
        // Below 1000 the item may stack: a skill slot holding the same ID at child 1 wins, then an
        // inventory slot with the same ID, then the first empty slot.
        if (item.ID < 1000)
        {
            //寻找相同物品
            Slot slot = FindSameID(item);
            InitSlotList();
            SkillSlot slotk = SkilPanal.Instence.isrightslot(item);
            // isrightslot may return null; in a returned skill slot, the second child holds the
            // ItemUI, whose count is raised and redrawn.
            if (slotk != null && ((slotk.transform.GetChild(1)).GetComponent<ItemUI>().Item.ID == item.ID))
            {
                ItemUI item1 = slotk.transform.GetChild(1).GetComponent<ItemUI>();
                item1.num += 1;
                slotk.transform.GetChild(1).GetComponent<ItemUI>().SetItemUI(item1);
            }
            else if (slot != null)
            {
                slot.StoreItem(item);
            }
            else
            {
                Slot slotf = FindEmpty();
                if (slotf != null)
                {
                    slotf.StoreItem(item);
                }
                else
                {
                    Debug.Log("背包满了");
                    return false;
                }
            }
        }

        // IDs of 1000 and up are cast to Equipment. Weapons need a SlotForWep, everything else a
        // regular Slot, and a full target returns false.
        if (item.ID >= 1000)
        {
            if (((Equipment)item).EquipType.Equals(Equipment.EquipmentType.weapon))
            {
                SlotForWep slotu = FindEmptyForWep();
                if (slotu == null)
                {
                    Debug.Log("背包满了");
                    return false;
                }
                slotu.StoreItem(item);
            }
            else
            {
                Slot slotf = FindEmpty();
                if (slotf == null)
                {
                    Debug.Log("背包满了");
                    return false;
                }
                slotf.StoreItem(item);
            }

        }
        return true;

    }
    protected void InitSlotList()
    {
        // Rebuilds a cache only when it is empty, which covers calls that arrive before Start.
        if (SlotList.Length == 0)
        {
            SlotList = GetComponentsInChildren<Slot>();
        }
        if (SlotsList.Length == 0)
        {
            SlotsList = GetComponentsInChildren<SlotForWep>();
        }
    }
    //寻找空槽
    public Slot FindEmpty()
    {

        InitSlotList();
        foreach (Slot slot in SlotList)
        {
            // An empty slot has exactly one child; the item UI would be a second one, which is why
            // FindSameID checks for at least two.
            if (slot.transform.childCount == 1)
            {
                return slot;
            }
        }
        return null;
    }
    public SlotForWep FindEmptyForWep()
    {

        InitSlotList();
        foreach (SlotForWep slot in SlotsList)
        {
            if (slot.transform.childCount == 1)
            {
                return slot;
            }
        }
        return null;
    }
    //寻找相同物品IDf
    protected Slot FindSameID(Item item)
    {

        InitSlotList();
        foreach (Slot slot in SlotList)
        {
            if (slot.transform.childCount >= 2 && slot.GetItemID() == item.ID)
            {
                return slot;
            }
        }
        return null;
    }
    protected SlotForWep FindSameIDForWep(Item item)
    {

        InitSlotList();
        foreach (SlotForWep slot in SlotsList)
        {
            if (slot.transform.childCount >= 2 && slot.GetItemID() == item.ID)
            {
                return slot;
            }
        }
        return null;
    }
}
