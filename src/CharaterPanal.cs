/*
 * Character equipment panel. After a short delay it removes its own slots from the knapsack's slot
 * arrays. It equips an item into the first slot that accepts it, and sends any displaced or
 * removed item to the knapsack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharaterPanal : Inventory
{
    private static CharaterPanal _instence;

    public static CharaterPanal Instence
    {
        get
        {
            if (_instence == null)
            {
                _instence = GameObject.Find("Charater").GetComponent<CharaterPanal>();
            }
            return _instence;
        }
    }
    public override void Start()
    {
        SlotList = GetComponentsInChildren<Slot>();
        SlotsList = GetComponentsInChildren<SlotForWep>();

        StartCoroutine(JustWait());
    }

    IEnumerator JustWait()
    {
        // Waits half a second before copying the knapsack's arrays, so those arrays must be filled
        // by then.
        yield return new WaitForSeconds(0.5f);

        List<Slot> slots = new List<Slot>(SlotList);
        List<SlotForWep> weaponSlots = new List<SlotForWep>(SlotsList);
        List<Slot> knapsackSlots = new List<Slot>(knapsack.Instence.SlotList);
        List<SlotForWep> knapsackWeaponSlots = new List<SlotForWep>(knapsack.Instence.SlotsList);

        knapsack.Instence.SlotList = 清除列表操作(slots, knapsackSlots).ToArray();
        knapsack.Instence.SlotsList = 清除列表操作(weaponSlots, knapsackWeaponSlots).ToArray();

    }

    /// <summary>
    /// 从list1中移除list0中包含的元素
    /// </summary>
    private List<T> 清除列表操作<T>(List<T> list0, List<T> list1) where T : MonoBehaviour
    {
        // After list1[i] is removed, i-- makes the loop re-check the element that shifted into
        // that index. Remove deletes the first equal entry, which is the one at i, because earlier
        // entries already failed to match. list1 is changed in place and returned.
        for (int i = 0; i < list1.Count; i++)
        {
            for (int j = 0; j < list0.Count; j++)
            {
                if (list1[i] == list0[j])
                {
                    list1.Remove(list0[j]);
                    i--;
                    break;
                }
            }
        }
        return list1;
    }

    public Item puton(Item item)
    {
        Item returnitem = null;
        // Each entry of slotList is cast to EqumentSlot. The first slot that accepts the item is
        // used, and the loop stops.
        foreach (EqumentSlot slot in slotList)
        {
            if (slot.isrightitem(item))
            {
                // For an occupied slot, the new item takes over the existing ItemUI with count 1,
                // and the old item is passed to the knapsack below.
                if (slot.transform.childCount>0)
                {
                    var olditem = slot.transform.GetChild(0).GetComponent<ItemUI>();
                    returnitem = olditem.Item;
                    olditem.SetItem(item, 1);
                    break;
                }
                else
                {
                    slot.StoreItem(item); break;
                }

            }

        }

        if (returnitem != null)
        {
            knapsack.Instence.StoreItem(returnitem);
        }
        return returnitem;
    }
    public bool putoff(Item item)
    {
        // Returns whether the knapsack accepted the item.
        return knapsack.Instence.StoreItem(item);
    }

}
