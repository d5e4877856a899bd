/*
 * A skill-panel slot that accepts only items of its configured type and mirrors its contents onto
 * a cell of an external skill bar, found under 外置技能栏 by the name of its Weizhi value. Left clicks
 * merge, swap, place or pick up items through ItemManager, copying each change to that external
 * cell. Senditem hands the stored scroll's settings to a CharacterSkillManager and uses up one
 * count, clearing the slot and resetting the external cell once the count runs out. The external
 * cell's first-seen sprite is kept so it can be restored when the slot empties.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 技能栏
/// </summary>
public class SkillSlot : EqumentSlot
{
    /// <summary>
    /// The value names double as object names through string.Format, so renaming one stops its
    /// external cell being found.
    /// </summary>
    public enum weizhi 
    {
        one , 
        two,
        three , 
        four,
        five,
        six,
        seven,
        eight,
    }
    /// <summary>
    /// 位置
    /// </summary>
    public weizhi Weizhi;
    /// <summary>
    /// 外置技能栏
    /// </summary>
    [SerializeField]
    public Transform 外置技能栏;
    /// <summary>
    /// Captured from the external cell the first time an item is placed or merged, then put back
    /// when the slot empties.
    /// </summary>
    public Sprite 默认技能栏外貌;
    /// <summary>
    /// 技能栏类型
    /// </summary>
    public Item.ItemType type;
    /// <summary>
    /// 栏中技能
    /// </summary>
    public Item item;
    /// <summary>
    /// A match also stores the item in the item field, so calling this changes the slot's state.
    /// </summary>
    public override bool isrightitem(Item item)
    {
        if (item.itemType == type)
        {
            this.item = item;
            
            return true;
        }
        return false;
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        
        // Child 0 is a fixed child and the item UI, when present, is child 1, so a count above 1
        // means the slot is filled.
        if (transform.childCount > 1)
        {
            Item item = transform.GetChild(1).GetComponent<ItemUI>().Item;
            ItemManager.Instance.ShowToolTip(item);
        }
    }
    
    public override void OnPointerDown(PointerEventData eventData)
    {
        // No interaction at all while an object named 丢弃 exists.
        if (GameObject.Find("丢弃") != null)
        {
            return;
        }

        if (eventData.button == PointerEventData.InputButton.Right)
            return;
        if (eventData.button != PointerEventData.InputButton.Left)
            return;
        if (ItemManager.Instance.IsPickedItem)
        {
            ItemUI pickeditem = ItemManager.Instance.PickedItem;
            //交换技能
            if (this.transform.childCount > 1)
            {
                ItemUI origenitem = transform.GetChild(1).GetComponent<ItemUI>();
                //更新外置技能栏
                if (isrightitem(pickeditem.Item))
                {
                    // Same ID: the held count is added to this slot and the held item removed.
                    if (pickeditem.Item.ID == origenitem.Item.ID)
                    {
                        origenitem.num += ItemManager.Instance.PickedItem.num;           
                        origenitem.SetItemUI(origenitem);           
                        // This branch finds the external cell with a scene-wide GameObject.Find,
                        // while the others search under 外置技能栏.
                        GameObject t = GameObject.Find(string.Format("{0}", Weizhi));
                        if (默认技能栏外貌 == null)
                        {
                            默认技能栏外貌 = t.transform.GetChild(0).GetComponent<Image>().sprite;
                        }
                        t.transform.GetChild(0).GetComponent<ItemUI>().SetItemUI(origenitem);
                        t.transform.GetChild(0).GetComponent<RectTransform>().localScale = cellScale;
                        ItemManager.Instance.RemoveItem();                           
                    }
                    else
                    {
                        // Different ID: change is called with the slot's item UI, the external
                        // cell is set from origenitem, and clear drops the item reference.
                        ItemManager.Instance.PickedItem.change(origenitem);
                        //交换栏中图标
                        Transform temp = TransformHelper.FindChild(外置技能栏,string.Format("{0}", Weizhi));
                        if (默认技能栏外貌 == null)
                        {
                            默认技能栏外貌 = temp.transform.GetChild(0).GetComponent<Image>().sprite;
                        }
                        temp.GetChild(0).GetComponent<ItemUI>().SetItem(origenitem.Item, origenitem.num);
                        temp.GetChild(0).GetComponent<RectTransform>().localScale = cellScale;
                        clear();
                    }
                }
            }
            else
            {
                if (isrightitem(pickeditem.Item))
                {
                    // StoreItem adds one per call; a held count of 3 creates the item UI with 1
                    // and then adds 1 twice.
                    for (int i = 0; i < ItemManager.Instance.PickedItem.num; i++)
                    {
                        StoreItem(ItemManager.Instance.PickedItem.Item);
                    }
                    ItemManager.Instance.RemoveItem();
                    ItemUI temp = transform.GetChild(1).GetComponent<ItemUI>();

                    //更新外置技能栏
                    Transform child = TransformHelper.FindChild(外置技能栏,string.Format("{0}", Weizhi));
                    if (默认技能栏外貌 == null)
                    {
                        默认技能栏外貌 = child.transform.GetChild(0).GetComponent<Image>().sprite;
                    }
                    child.GetChild(0).GetComponent<ItemUI>().SetItem(temp.Item, temp.num);
                    child.GetChild(0).GetComponent<RectTransform>().localScale = cellScale;
                }

            }
        }
        else
        {
            if (transform.childCount > 1)
            {
                ItemUI temp = transform.GetChild(1).GetComponent<ItemUI>();
                ItemManager.Instance.PickedUpItem(temp.Item, temp.num,this.gameObject,3);
                //清除外置技能栏
                Destroy(transform.GetChild(1).gameObject);

                // After the item UI is destroyed, the external cell is set to count 0 and given
                // the default sprite.
                Transform child = TransformHelper.FindChild(外置技能栏,string.Format("{0}", Weizhi));

                child.GetChild(0).GetComponent<ItemUI>().SetItem(temp.Item,0);
                child.GetChild(0).GetComponent<Image>().sprite = 默认技能栏外貌;
                child.GetChild(0).GetComponent<RectTransform>().localScale = cellScale;
                clear();
                
            }
        }          
    }
    Vector3 cellScale = new Vector3(1,1,1);
    public override void StoreItem(Item item)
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
    /// This slot's index among its parent's children, recomputed on each Senditem call.
    /// </summary>
    private int ID = -1;
    /// <summary>
    /// 将栏中技能发送给技能管理器，返回技能栏位置
    /// </summary>
    public int Senditem(Skill.CharacterSkillManager skillManager,int count)
    {
       
        ID = -1;
        // An inactive slot skips everything and returns -1.
        if (gameObject.activeSelf)
        {
            ItemUI itemUI = GetComponentInChildren<ItemUI>();
            // The explicit cast throws if the stored item is not a Scroll.
            Scroll scroll = (Scroll)(itemUI == null ? null : itemUI.Item);
            for (int a = 0; a < transform.parent.childCount; a++)
            {
                if (transform.parent.GetChild(a) == this.transform)
                    ID = a;
            }
            if (scroll != null)
            {
                // Remote and Scope skills get a target tag list that includes Player; other types
                // target only Enemy, Boss and Elite.
                skillManager.Init(ID, scroll.skillAnimationName, scroll.skillAttackAngle, scroll.skillAttackDistance, scroll.skillDamage, scroll.skillDamageInterval, scroll.skillDurationTime, scroll.skillPrefabName, scroll.attackType, scroll.damageMode, scroll.attackType == Skill.SkillAttackType.Remote || scroll.attackType == Skill.SkillAttackType.Scope ? new String[] { "Player", "Enemy", "Boss", "Elite" } : new String[] { "Enemy", "Boss", "Elite" }, scroll.aimPoint, scroll.summonCount, scroll.summonNum, scroll.SummonType, scroll.summonInterval, scroll.Attribute);
                ItemUI temp = this.GetComponentInChildren<ItemUI>();
                // Each send uses one; a count of 1 drops to 0, so the item UI is destroyed, the
                // external cell gets the default sprite and the slot's item is cleared.
                temp.num--;
                temp.SetItemUI(temp);
                Transform child = TransformHelper.FindChild(外置技能栏,string.Format("{0}", Weizhi));
                child.GetChild(0).GetComponent<ItemUI>().SetItemUI(temp);
                if (temp.num <= 0)
                {
                    GameObject.Destroy(temp.gameObject);
                    child.GetChild(0).GetComponent<Image>().sprite = 默认技能栏外貌;
                    this.clear();
                }
                child.GetChild(0).GetComponent<RectTransform>().localScale = cellScale;
               

            }
            else
            {
                // A slot holding no scroll reports -1 without touching the skill manager.
                return -1;
            }
        }
        if (ID != -1)
        {
            return ID;
        }
        return -1;
    }
    public void clear()
    { 
        item = null;
    }
}
