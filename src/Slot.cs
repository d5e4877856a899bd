/*
 * Base inventory slot: child 0 is a quantity input field and child 1, when present, is the item
 * UI. Pointer handlers show the tooltip, equip wupin items on right click, and on left click pick
 * up, merge, swap or put down items held through ItemManager. StoreItem adds one unit per call,
 * and pickitem takes the amount typed into the field that a Ctrl+left click opens.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class Slot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public GameObject ItemPrefab;
    /// <summary>
    /// No ID check is made: an existing item UI gains 1 whatever item is passed.
    /// </summary>
    public virtual void StoreItem(Item item)
    {
        //判断有无物品，无则生成，有则加一
        if (transform.childCount == 1)
        {
            GameObject itemTemp = Instantiate(ItemPrefab);
            itemTemp.transform.SetParent(this.transform);
            itemTemp.transform.localPosition = new Vector3(0, 0, 0);
            itemTemp.GetComponent<ItemUI>().SetItem(item, 1);
        }
        else
        {
            transform.GetChild(1).GetComponent<ItemUI>().addnum(1);
        }
    }

    /// <summary>
    /// Both getters assume an item UI at child 1 and fail on an empty slot.
    /// </summary>
    public Item.ItemType GetItemType()
    {
        return transform.GetChild(1).GetComponent<ItemUI>().Item.itemType;
    }
    public int GetItemID()
    {
        return transform.GetChild(1).GetComponent<ItemUI>().Item.ID;
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        if (transform.childCount > 1)
        {
            Item item = transform.GetChild(1).GetComponent<ItemUI>().Item;
            ItemManager.Instance.ShowToolTip(item);
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (transform.childCount > 1)
        {
            ItemManager.Instance.HideToolTip();
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (GameObject.Find("丢弃") != null )
        {
            return;
        }
        wupin item1 = null;
        Inventory inventory = new Inventory();
        // The player is looked up on every click, so a scene without a Player-tagged object fails
        // here.
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        List<int> list = new List<int>();
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (!ItemManager.Instance.IsPickedItem)
            {
                if (transform.childCount > 1)
                {
                    ItemUI itemChild = transform.GetChild(1).GetComponent<ItemUI>();
                    if (itemChild.Item is wupin)
                    {
                        
                        Equipment temp = (Equipment)itemChild.Item;
                        GameObject shieldtemp = GameObject.Find("Canvas/KnaspickPanal/Charater/装备/其余装备").transform.Find("shieldSlot").gameObject;
                        // A shield cannot be equipped while the shieldSlot object is inactive.
                        if (!shieldtemp.activeSelf && temp.EquipType == Equipment.EquipmentType.shield)
                        {
                            Debug.Log("...");
                            return;
                        }
                        itemManager.tz((wupin)itemChild.Item);
                        item1 = (wupin)CharaterPanal.Instence.puton(itemChild.Item);
                        DestroyImmediate(itemChild.gameObject);
                        // The value returned by puton, when not null, has its attributes taken off
                        // with a - b before the new item's attributes are added with a + b.
                        if (item1 != null)
                        {
                            list = inventory.Ct(item1);
                            new EqumentSlot().ChangeAttributes(player, list, item1, (a, b) => { return (a - b); }, false);
                            itemManager.tzoff(item1);
                        }
                        item1 = (wupin)itemChild.Item;
                        list = inventory.Ct(item1);
                        new EqumentSlot().ChangeAttributes(player, list, item1, (a, b) => { return a + b; }, false);
                        ItemManager.Instance.HideToolTip();
                    }
                }
            }
        }
        //以下只处理左键
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        if (transform.childCount > 1)
        {
            ItemUI temp = transform.GetChild(1).GetComponent<ItemUI>();
            Item tempItem = temp.Item;            //缓存数量和物品
            int tempNum = temp.num;
            //拿起物品
            if (!ItemManager.Instance.IsPickedItem)     //没拿物品
            {
                //按住Ctrl时显示数量输入框
                if(Input.GetKey(KeyCode.LeftControl))
                {
                    // Ctrl opens the quantity field instead of picking up; pickitem completes the
                    // split.
                    transform.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    return;
                }
                //拿起物品
                ItemManager.Instance.PickedUpItem(temp.Item, temp.num, this.gameObject,1);
                Destroy(temp.gameObject);
            }
            else     //当拿起物品时
            {
                // Below 1000 equal IDs merge; at 1000 or above the items always swap, even when
                // the IDs match.
                if (temp.Item.ID < 1000)
                {
                    if (temp.Item.ID == ItemManager.Instance.PickedItem.Item.ID)     //如果拿起物品与自己格子内物品相同
                    {
                        Debug.Log(1);
                        temp.num += ItemManager.Instance.PickedItem.num;      //将以拿起物品数复制给点击数
                        temp.SetItemUI(temp);                                 //添加量变化
                        ItemManager.Instance.RemoveItem();                    //清空拿起物品
                    }
                    else                   //如果拿起物品与自己格子内物品不同交换位置
                    {
                        temp.SetItem(ItemManager.Instance.PickedItem.Item, ItemManager.Instance.PickedItem.num);
                        ItemManager.Instance.PickedItem.SetItem(tempItem, tempNum);
                    }
                }
                else       //如果id大于1000为技能，交换位置
                {
                    temp.SetItem(ItemManager.Instance.PickedItem.Item, ItemManager.Instance.PickedItem.num);
                    ItemManager.Instance.PickedItem.SetItem(tempItem, tempNum);
                }

            }

        }
        else
        {
         
            if (ItemManager.Instance.IsPickedItem)
            {
                if (Input.GetKey(KeyCode.LeftControl))
                {

                    ItemUI ItemTemp = ItemManager.Instance.PickedItem;
                    StoreItem(ItemManager.Instance.PickedItem.Item);
                    // Ctrl puts down a single unit: holding 5 leaves 4 held, and at 0 the held
                    // item is removed.
                    ItemTemp.num = ItemTemp.num - 1;
                    ItemTemp.SetItemUI(ItemTemp);
                    if (ItemTemp.num == 0)
                    {
                        ItemManager.Instance.RemoveItem();
                    }
                }
                else
                {
                    // Without Ctrl the whole held stack is stored, one StoreItem call per unit.
                    for (int i = 0; i < ItemManager.Instance.PickedItem.num; i++)
                    {
                        StoreItem(ItemManager.Instance.PickedItem.Item);
                    }
                    ItemManager.Instance.RemoveItem();
                }
            }
            else
            {
                return;
            }             
        }
        
    }
    public int getnum()
    {
        // Empty or non-numeric text makes Convert.ToInt32 throw FormatException.
        return Convert.ToInt32(gameObject.transform.GetChild(0).GetComponent<InputField>().text);
    }
    public void pickitem()
    {
        //按输入的数量从格子中拿起物品
        ItemUI temp = transform.GetChild(1).GetComponent<ItemUI>();
        int tempnum = getnum();
        // The amount is capped at the slot's count and a negative one picks nothing; typing 8 with
        // 5 in the slot picks up 5 and destroys the item UI, while 0 still calls PickedUpItem with
        // 0.
        if (tempnum > temp.num)
        {
            tempnum =temp.num;
        }
        if (tempnum < 0)
        {
            return;
        }
        ItemManager.Instance.PickedUpItem(temp.Item, tempnum, this.gameObject,1);
        temp.num = temp.num-tempnum;
        temp.SetItemUI(temp);
        if (temp.num == 0)
        {
            Destroy(temp.gameObject);
        }
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }
    /// <summary>
    /// A separate instance from ItemManager.Instance, used only for the tz and tzoff calls.
    /// </summary>
    private ItemManager itemManager = new ItemManager();
}
