/*
 * A UI slot that holds at most one item stack, as its second child; its first child is an
 * InputField used for amounts. The ItemManager singleton shows a tooltip while the pointer is over
 * a filled slot. Right-clicking a wupin passes it to CharaterPanal.Instence.puton and adjusts
 * Player attributes through EqumentSlot.ChangeAttributes. Left-clicking picks up the stack, swaps
 * it with a held weapon Equipment, or drops a held weapon into an empty slot. pickitem moves part
 * of the stack, sized by getnum, into the picked item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotForWep : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public GameObject ItemPrefab;
    /// <summary>
    /// A separate instance from ItemManager.Instance; only its tz and tzoff are called here.
    /// </summary>
    ItemManager itemManager=new ItemManager();
    //×°±¸²ÛÄÚ´æ´¢¶«Îï
    public virtual void StoreItem(Item item)
    {
        // With a childCount of 1 only the InputField is present, so the slot is empty and a new
        // ItemUI starts at count 1; otherwise the existing stack grows by one without checking
        // that the item matches.
        if (transform.childCount == 1)
        {
            GameObject go = Instantiate(ItemPrefab);
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            go.GetComponent<ItemUI>().SetItem(item, 1);
        }
        else
        {
            transform.GetChild(1).GetComponent<ItemUI>().addnum(1);
        }
    }

    /// <summary>
    /// This and GetItemID require a filled slot, because GetChild(1) fails when only child 0
    /// exists.
    /// </summary>
    public Item.ItemType GetItemType()
    {
        return transform.GetChild(1).GetComponent<ItemUI>().Item.itemType;
    }
    public int GetItemID()
    {
        return transform.GetChild(1).GetComponent<ItemUI>().Item.ID;
    }
    //ÒÆ¶¯ÖÁ²Û×ÓÉÏ·½
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        // The tooltip appears only when a stack exists; leaving the slot hides it under the same
        // test.
        if (transform.childCount > 1)
        {
            Item item = transform.GetChild(1).GetComponent<ItemUI>().Item;
            ItemManager.Instance.ShowToolTip(item);
        }
    }
    //³öÒÆ²Û×Ó
    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (transform.childCount > 1)
        {
            ItemManager.Instance.HideToolTip();
        }
    }
    //µã»÷
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // Clicks are ignored while an object with this name exists in the scene.
        if (GameObject.Find("丢弃") != null)
            return;
        wupin tempwep = null;

        // A fresh Inventory and Player lookup are made on every click; tempin is used only for Ct.
        Inventory tempin = new Inventory();
        Player Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        List<int> ct = new List<int>();

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            
            if (!ItemManager.Instance.IsPickedItem)
            {
                if (transform.childCount > 1)
                {
                    ItemUI _itemUI = transform.GetChild(1).GetComponent<ItemUI>();
                    // Only wupin items are equipped by right-click; other items do nothing.
                    if (_itemUI.Item is wupin)
                    {
                        // Èç¹ûÊÇ×°±¸
                        itemManager.tz((wupin)_itemUI.Item);
                        // The item is kept before DestroyImmediate removes its UI at once, so the
                        // slot reads as empty for the calls that follow.
                        Item itemTempdown = _itemUI.Item; // ±£´æµ±Ç°²ÛÖÐµÄ×°±¸
                        DestroyImmediate(_itemUI.gameObject);            //É¾³ý²ÛÖÐµÄ×°±¸
                        tempwep =(wupin) CharaterPanal.Instence.puton(itemTempdown);       // ×°±¸ÄÚÉú³É×°±¸¶ÔÓ¦µÄ²ÛÍ¼Æ¬
                        // A non-null result from puton is handled first: its values are subtracted
                        // and it goes to tzoff. The clicked item's values are then added, so the
                        // attributes change by the net difference.
                        if (tempwep != null)
                        {
                            ct = tempin.Ct(tempwep);

                            new EqumentSlot().ChangeAttributes(Player, ct, tempwep, (a, b) => a - b, false);
                            itemManager.tzoff(tempwep);
                        }

                        tempwep = (wupin)_itemUI.Item;
                        ct = tempin.Ct(tempwep);

                        new EqumentSlot().ChangeAttributes(Player, ct, tempwep, (a, b) => a + b, false);
                        ItemManager.Instance.HideToolTip();
                    }
                }
            }
        }


        if (eventData.button == PointerEventData.InputButton.Left)
        {
            //µ±²ÛÖÐÓÐÎïÆ·£¬Éý¼¶´ÎÊý×ã¹»
            if (transform.childCount > 1)
            {
                ItemUI _itemUI = transform.GetChild(1).GetComponent<ItemUI>();
                //Ð¯´øÎïÆ·Îª¿Õ£¬½«²ÛÄÚÎïÆ·Ðé»¯£¬ÄÉÈëÐ¯´ø
                if (!ItemManager.Instance.IsPickedItem )
                {
                    // The whole stack and its count move into the picked item; Destroy is deferred
                    // until the end of the frame.
                    ItemManager.Instance.PickedUpItem(_itemUI.Item, _itemUI.num, this.gameObject, 4);
                    Destroy(_itemUI.gameObject);
                }
                else
                {
                    //·ñÔò£¬¾ÍÌæ»»
                    if (GameObject.Find("Canvas/PickedItem").GetComponent<ItemUI>().Item is Equipment held && held.EquipType == Equipment.EquipmentType.weapon)
                    {
                        // Swapping item and count both ways happens only when the held item is a
                        // weapon Equipment; otherwise the click does nothing.
                        Item tempItem = _itemUI.Item;
                        int tempNum = _itemUI.num;
                        _itemUI.SetItem(ItemManager.Instance.PickedItem.Item, ItemManager.Instance.PickedItem.num);
                        ItemManager.Instance.PickedItem.SetItem(tempItem, tempNum);
                    }
                }
            }
            else
            {
                //½Ó¼þ·ÀÖ¹È«²¿¶ª½øÒ»¸ö²ÛÄÚ
                GameObject pickedItem = GameObject.Find("Canvas/PickedItem");
                // Nothing is held on screen, so an empty slot has nothing to receive.
                if (pickedItem == null)
                {
                    return;
                }
                // `as` yields null for non-Equipment items, which the weapon test below then
                // rejects.
                Equipment equipt = pickedItem.GetComponent<ItemUI>().Item as Equipment;
                //Ð¯´øÎïÆ·²»Îª¿Õ ²¢ÇÒÈ«²¿´æ´¢»òÙ
                if (ItemManager.Instance.IsPickedItem )
                {
                    if (equipt != null && equipt.EquipType == Equipment.EquipmentType.weapon)
                    {
                        // StoreItem is called once per unit, so a held count of 3 creates one
                        // ItemUI at 1 and raises it twice to 3 before the held item is cleared.
                        for (int i = 0; i < ItemManager.Instance.PickedItem.num; ++i)
                        {
                            this.StoreItem(ItemManager.Instance.PickedItem.Item);
                        }
                        ItemManager.Instance.RemoveItem();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Parses the text of the child 0 InputField; text that is not an integer makes Convert.ToInt32
    /// throw.
    /// </summary>
    public int getnum()
    {
        return System.Convert.ToInt32(gameObject.transform.GetChild(0).GetComponent<UnityEngine.UI.InputField>().text);
    }
    public void pickitem()
    {

        ItemUI _itemUI = transform.GetChild(1).GetComponent<ItemUI>();
        int amount = getnum();
        // The request is clamped to the stack size, so an input of 10 on a stack of 4 picks up 4.
        if (amount > _itemUI.num)
            amount = _itemUI.num;
        // Negative amounts abort; zero continues and picks up an empty amount.
        if (amount < 0)
            return;
        ItemManager.Instance.PickedUpItem(_itemUI.Item, amount, this.gameObject, 4);
        _itemUI.num -= amount;
        _itemUI.SetItemUI(_itemUI) ;
        // The UI object is destroyed once the stack is emptied; the input field is hidden in
        // either case.
        if (_itemUI.num == 0)
        {
            Destroy(_itemUI.gameObject);
        }
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }
}
