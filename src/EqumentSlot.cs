/*
 * Runs an equipment slot: clicks equip, swap, unequip or pick up the piece in it, and each change
 * adds or removes that piece's stats and affixes on the Player. OnPointerDown picks the case from
 * the mouse button and from whether ItemManager.Instance holds an item. Each case updates set
 * counts with tz or tzoff, reads affix pairs through Inventory.Ct and passes them to
 * ChangeAttributes with an add or subtract delegate. Hovering shows the tooltip for the piece
 * here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class EqumentSlot : Slot
{
    /// <summary>
    /// tz and tzoff run on this instance, not on ItemManager.Instance; their shown code reads only
    /// the scene and the wupin passed in.
    /// </summary>
    private ItemManager itemManager = new ItemManager();
    public Equipment.EquipmentType equipmentType;
    SlotForWep weaponslot;
    //储存物品
    public override void StoreItem(Item item)
    {
        //如果当前槽为空,则创建物品UI
        if (transform.childCount == 0)
        {
            //创建新UI
            GameObject goItemUI = Instantiate(ItemPrefab);
            // SetParent keeps the world position by default, so the local position is zeroed
            // afterwards to centre the UI on the slot.
            goItemUI.transform.SetParent(transform);
            goItemUI.transform.localPosition = Vector3.zero;
            //设置物品信息
            goItemUI.GetComponent<ItemUI>().SetItem(item);
        }
        else
        {
            // An occupied slot stacks instead: the existing UI's count rises by one and the passed
            // item is not used.
            transform.GetChild(0).GetComponent<ItemUI>().addnum();
        }

    }
    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (transform.childCount > 0)
        {
            Item item = transform.GetChild(0).GetComponent<ItemUI>().Item;

            ItemManager.Instance.ShowToolTip(item);

        }

    }
    public override void OnPointerExit(PointerEventData eventData)
    {
        if (transform.childCount > 0)
        {
            ItemManager.Instance.HideToolTip();
        }
    }

    private void ChangeAspect(Equipment eq, PlayerAspectManager AspManager, bool isReset)
    {
        if (isReset)
        {
            AspManager.ResetAspect(eq);
        }
        else
        {
            AspManager.ChangeAspect(eq);
        }
    }

    /// <summary>
    /// func gives the direction: a + b equips and a - b removes. ct holds code/value pairs in the
    /// order Inventory.Ct builds them, and passing isNull as true skips them.
    /// </summary>
    public void ChangeAttributes(Player playerStatus, List<int> ct, Equipment eq, AddOrSub func, bool isNull = false)
    {
        // Necklaces and rings never change the player's look; the enum name is compared as text.
        if (!eq.EquipType.ToString().Equals("necklace") && !eq.EquipType.ToString().Equals("ring"))
        {
            // Probing func with (1, 1): addition gives 2 and changes the look, while subtraction
            // gives 0 and resets it.
            bool isReset = func(1, 1) < 1;
            ChangeAspect(eq, playerStatus.gameObject.GetComponent<PlayerAspectManager>(), isReset);

        }
        if (eq.EquipType == Equipment.EquipmentType.weapon)
        {
            // Equipping sets the weapon type from the piece; removing a weapon sets it back to 剑.
            if (func(1, 1) > 1)
            {
                playerStatus.weaponType = eq.weaponType;
            }
            else
            {
                playerStatus.weaponType = Player.WeaponType.剑;
            }
        }
        playerStatus.Damage = func(playerStatus.Damage, eq.Attack);
        playerStatus.Defence = func(playerStatus.Defence, eq.Defensive);
        playerStatus.MaxShield = func(playerStatus.MaxShield, eq.Shield);
        playerStatus.MaxHP = func(playerStatus.MaxHP, eq.Hp);
        // Element values are cast to int on both sides, so an Ice of 2.7 on the piece counts as 2.
        playerStatus.Ice = func((int)playerStatus.Ice, (int)eq.Ice);
        playerStatus.Electricity = func((int)playerStatus.Electricity, (int)eq.Electricity);
        playerStatus.Fire = func((int)playerStatus.Fire, (int)eq.Fire);
        playerStatus.Wind = func((int)playerStatus.Wind, (int)eq.Wind);
        //遍历4条词条
        for (int i = 0; i < ct.Count; i++)
        {
            if (isNull)
            {
                break;
            }
            // ct[++i] reads a code's value and skips past it. Example: [1, 5, 4, 3, 0, 0, ...]
            // adds 5 Damage and 3 Ice; code 0 then reaches default, and the next pass breaks.
            switch (ct[i])
            {
                case 1:
                    playerStatus.Damage = func(playerStatus.Damage, ct[++i]);
                    break;

                case 2:
                    playerStatus.Defence = func(playerStatus.Defence, ct[++i]);
                    break;
                case 3:
                    playerStatus.skillDamage = func((int)playerStatus.skillDamage, ct[++i]);
                    break;
                case 4:
                    playerStatus.Ice = func((int)playerStatus.Ice, ct[++i]);
                    break;
                case 5:
                    playerStatus.Fire = func((int)playerStatus.Fire, ct[++i]);
                    break;
                case 6:
                    playerStatus.Wind = func((int)playerStatus.Wind, ct[++i]);
                    break;
                case 7:
                    playerStatus.Electricity = func((int)playerStatus.Electricity, ct[++i]);
                    break;
                case 8:
                    playerStatus.MaxHP = func(playerStatus.MaxHP, ct[++i]);
                    break;
                case 9:
                    playerStatus.Shield = func(playerStatus.Shield, ct[++i]);
                    break;
                default:
                    isNull = true;
                    break;
            }
        }

    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        // Clicks do nothing while a GameObject named 丢弃 exists.
        if (GameObject.Find("丢弃") != null)
        {
            return;
        }

        Inventory inventory = new Inventory();
        wupin wupin = null;
        Player playerStatus = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        List<int> ct = new List<int>();
        // A right click with an empty hand on a filled slot unequips, but only if
        // CharaterPanal.Instence.putoff returns true; otherwise the click ends with nothing
        // changed.
        if (eventData.button == PointerEventData.InputButton.Right && !ItemManager.Instance.IsPickedItem && transform.childCount > 0)
        {
            ItemUI cur_itemUI = transform.GetChild(0).GetComponent<ItemUI>();
            Item i = cur_itemUI.Item;

            wupin = (wupin)cur_itemUI.Item;
            if (wupin.weaponType == Player.WeaponType.非武器)
            {
                if (CharaterPanal.Instence.putoff(i))
                {
                    DestroyImmediate(cur_itemUI.gameObject);
                }
                else
                {
                    return;
                }
            }
            else
            {
                if (CharaterPanal.Instence.putoff(i))
                {
                    DestroyImmediate(cur_itemUI.gameObject);
                }
                else { return; }
            }
            itemManager.tzoff(wupin);
            ct = inventory.Ct(wupin);
            ChangeAttributes(playerStatus, ct, wupin, delegate (int a, int b) { return a - b; }, false);
            //关闭Tooltip
            ItemManager.Instance.HideToolTip();
        }

        // A right click returns here, so the left-click cases below never run for it.
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        // When an item is held, it is swapped in or equipped only if isrightitem accepts it for
        // this slot.
        if (ItemManager.Instance.IsPickedItem)
        {
            ItemUI cur_itemUI = ItemManager.Instance.PickedItem;
            //槽位有物品
            if (transform.childCount > 0)
            {

                ItemUI slot_itemUI = transform.GetChild(0).GetComponent<ItemUI>();

                wupin = (wupin)slot_itemUI.Item;

                //切换物品
                if (isrightitem(cur_itemUI.Item))
                {
                    // Swap order: subtract the old piece and lower its set count, count the new
                    // piece into its set, exchange the two items with change, then reread the slot
                    // so the added stats are the new piece's. The old piece ends up held.
                    ct = inventory.Ct(wupin);
                    ChangeAttributes(playerStatus, ct, wupin, delegate (int a, int b) { a -= b; return a; }, false);
                    itemManager.tzoff(wupin);
                    itemManager.tz(((wupin)cur_itemUI.Item));
                    ItemManager.Instance.PickedItem.change(slot_itemUI);
                    slot_itemUI = transform.GetChild(0).GetComponent<ItemUI>();
                    wupin = (wupin)slot_itemUI.Item;
                    ct = inventory.Ct(wupin);
                    ChangeAttributes(playerStatus, ct, wupin, delegate (int a, int b) { a += b; return a; }, false);
                }
            }
            else
            {
                if (isrightitem(cur_itemUI.Item))
                {
                    // tz runs while the slot is still empty, and tz counts the incoming piece
                    // itself. RemoveItem then clears the held state.
                    itemManager.tz((wupin)cur_itemUI.Item);
                    StoreItem(ItemManager.Instance.PickedItem.Item);
                    ItemManager.Instance.RemoveItem();
                    wupin = (wupin)transform.GetChild(0).GetComponent<ItemUI>().Item;
                    ct = inventory.Ct(wupin);
                    ChangeAttributes(playerStatus, ct, wupin, delegate (int a, int b) { return a + b; }, false);
                }
            }
        }
        else
        {

            // Empty hand on a filled slot: the piece becomes the held item with this slot as
            // source and type 2, its set count and stats are removed, and its UI here is
            // destroyed.
            if (transform.childCount > 0)
            {
                ItemUI itemUI = transform.GetChild(0).GetComponent<ItemUI>();
                ItemManager.Instance.PickedUpItem(itemUI.Item, 1, gameObject, 2);
                wupin = (wupin)itemUI.Item;
                itemManager.tzoff(wupin);
                ct = inventory.Ct(wupin);
                ChangeAttributes(playerStatus, ct, wupin, delegate (int a, int b) { return a - b; }, false);
                ItemManager.Instance.PickedUpItem(itemUI.Item, 1, gameObject, 2);
                Destroy(transform.GetChild(0).gameObject);
            }

        }

    }
    public virtual bool isrightitem(Item item)
    {
        // Only a wupin whose EquipType matches equipmentType passes.
        if (item is wupin)
        {
            if (((wupin)item).EquipType == equipmentType)
            {
                return true;
            }

            return false;
        }
        return false;

    }
    /// <summary>
    /// Unequips without touching stats: the UI is destroyed and the item goes out as a putoff
    /// message to the slot's great-grandparent transform.
    /// </summary>
    public void setitem()
    {
        ItemUI uI = transform.GetChild(0).GetComponent<ItemUI>();
        Item i = uI.Item;
        DestroyImmediate(uI.gameObject);
        transform.parent.parent.parent.SendMessage("putoff", i);
        ItemManager.Instance.HideToolTip();
    }
}
