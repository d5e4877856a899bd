/*
 * Acts as the central item service, reached through Instance, which looks up the scene object
 * named ItemManager on first use. Start parses Items.json from Resources into item objects and
 * sorts their IDs into per-quality equipment pools and a scroll list. It then finds the tooltip,
 * the canvas and the PickedItem UI. While an item is held, Update moves its UI with the cursor;
 * while a tooltip shows and nothing is held, the tooltip follows instead. A click outside any UI
 * while holding opens game, whose Yes and No drop or keep the item. tz and tzoff recount set
 * pieces across the equipped slots and switch set bonuses through SuitEquipment.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour
{
    private static ItemManager _instance;
    public Camera targetCamera;
    [SerializeField]
    private Canvas canvas;
    //物品提示框的位置偏移量
    public Vector2 TooltipPositionOffside = new Vector2(20, -10);
    /// <summary>
    /// Offset added to the cursor position for the held item's UI; TooltipPositionOffside above is
    /// used for the tooltip.
    /// </summary>
    public Vector2 ooltipPositionOffside = new Vector2(1400, 100);
    /// <summary>
    /// Set by PickedUpItem and cleared by RemoveItem or Yes. While it is true, tooltips stay hidden
    /// and the held UI tracks the cursor.
    /// </summary>
    private ItemUI pickedItem;
    private bool isPickedItem;

    public GameObject game;

    public GameObject PickItem;
    //物品库
    private List<Item> itemlist;
    //提示框
    private ToolTip toolTip;
    //提示框是否显示
    private bool isToolTipShow;
    private ItemUI uI = new ItemUI();

    public static ItemManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // GameObject.Find returns null when no object has this exact name, and
                // GetComponent on that null then throws.
                _instance = GameObject.Find("ItemManager").GetComponent<ItemManager>();
            }
            return _instance;
        }
    }
    //是否拿起物品
    public bool IsPickedItem { get => isPickedItem; }
    public ItemUI PickedItem { get => pickedItem; }
    //物品库,敌人掉落
    [HideInInspector]
    public List<Item> EquipmentList = new List<Item>();
    [HideInInspector]
    public List<int> CommonEquipment = new List<int>();
    [HideInInspector]
    public List<int> UncommonEquipment = new List<int>();
    [HideInInspector]
    public List<int> EpicEquipment = new List<int>();
    [HideInInspector]
    public List<int> LegendEquipment = new List<int>();
    [HideInInspector]
    public List<int> UniqueEquipment = new List<int>();
    [HideInInspector]
    public List<int> ScrollList = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        //解析物品
        ParseItemJson();
        toolTip = FindObjectOfType<ToolTip>();
        // The serialized canvas is used if set; otherwise one named Canvas is looked up.
        if (canvas == null)
        {
            canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        }
        // The held-item UI starts hidden until PickedUpItem shows it.
        pickedItem = GameObject.Find("PickedItem").GetComponent<ItemUI>();
        //默认隐藏
        PickedItem.Hide();
    }

    // Update is called once per frame
    void Update()
    {
        //如果已经拿起了一个物品
        if (isPickedItem)
        {
            /*将位置参数变为矩形内的相对位置,前面的参数是物体transform.
                将物体的屏幕位置变为画布坐标系里的相对位置,
             此处第二个参数是物体屏幕坐标,最后参数是目标坐标.*/
            Vector2 localPos;
            // Converts the mouse's screen position into the canvas rectangle's local space through
            // targetCamera, so the UI can be placed with SetLocalPosition.
            RectTransformUtility
                .ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, targetCamera,
                out localPos);

            pickedItem.SetLocalPosition(localPos + ooltipPositionOffside);
        }
        if (isToolTipShow && !isPickedItem)
        {
            Vector2 localPos;
            RectTransformUtility
                .ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, targetCamera,
                out localPos);
            toolTip.SetLocalPosition(localPos + TooltipPositionOffside);
        }
        // A left click that lands on no UI while an item is held asks for confirmation: game is
        // shown and PickItem is hidden.
        if (isPickedItem && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            game.SetActive(true);
            PickItem.SetActive(false);
        }
    }
    /// <summary>
    /// Confirming drops the held item: the held state is cleared and its UI hidden, and no slot is
    /// touched here.
    /// </summary>
    public void Yes()
    {
        isPickedItem = false;
        PickedItem.Hide();
        
        game.SetActive(false);
    }
    /// <summary>
    /// Declining shows the held UI again and closes the prompt; the held state was never cleared,
    /// so the item stays in hand.
    /// </summary>
    public void No()
    {
        PickedItem.Show();
        game.SetActive(false);
    }
    //解析物品
    public void ParseItemJson()
    {

        Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
        itemlist = new List<Item>();
        //解析Json  资源/Resources/Items.json
        string content = Resources.Load<TextAsset>("Items").text;
        JSONObject jsonObj = new JSONObject(content);
        foreach (JSONObject item in jsonObj.list)
        {
            //解析姒?
            string type = item["type"].str;
            // Enum.Parse throws on a type or quality name that matches no enum member, which stops
            // the whole parse.
            Item.ItemType itemtype = (Item.ItemType)Enum.Parse(typeof(Item.ItemType), type);
            int id = (int)item["id"].n;
            string name = item["name"].str;
            Item.ItemQuality reality = (Item.ItemQuality)Enum.Parse(typeof(Item.ItemQuality), item["quality"].str);
            string description = item["description"].str;
            string image = item["image"].str;
            Item newItem = null;
            // Scroll entries read skill fields, and Equipment entries read stats, affix codes and
            // set fields; any other type leaves newItem null.
            switch (itemtype)
            {
                case Item.ItemType.Scroll:
                    string attackType = item["attackType"].str;
                    float skillAttackDistance = item["skillAttackDistance"].f;
                    float skillAttackAngle = item["skillAttackAngle"].f;
                    float skillDamage = item["skillDamage"].f;
                    float skillDurationTime = item["skillDurationTime"].f;
                    float skillDamageInterval = item["skillDamageInterval"].f;
                    string skillPrefabName = item["skillPrefabName"].str;
                    string skillAnimationName = item["skillAnimationName"].str;
                    Skill.SkillAttackType skillAttackType = (Skill.SkillAttackType)Enum.Parse(typeof(Skill.SkillAttackType), attackType);
                    string damageMode = item["damageMode"].str;
                    float aimPoint = item["aimPoint"].f;
                    int summonCount = (int)item["summonCount"].n;
                    int summonNum = (int)item["summonNum"].n;
                    int SummonType = (int)item["SummonType"].n;
                    float summonInterval = item["summonInterval"].f;
                    string Attribute = item["Attribute"].str;

                    newItem = new Scroll(id, name, itemtype, reality, description, image, skillAttackDistance, skillAttackAngle, skillDamage, skillDurationTime, skillDamageInterval, skillPrefabName, skillAnimationName, skillAttackType, damageMode, aimPoint, summonCount, SummonType, summonInterval, summonNum,Attribute);
                    break;
                case Item.ItemType.Equipment:

                    string equipType = item["equipType"].str;
                    // The JSON key tu supplies t, which ItemUI uses to choose a sprite.
                    int t = (int)item["tu"].n;
                    int attack = (int)item["attack"].n;
                    int defensive = (int)item["defensive"].n;
                    int shield = (int)item["shield"].n;
                    int hp = (int)item["hp"].n;
                    float fire = item["fire"].f;
                    float ice = item["ice"].f;
                    float electricity = item["electricity"].f;
                    float light = item["light"].f;
                    float wind = item["wind"].f;
                    int citiao1 = (int)item["citiao1"].n;
                    int citiao2 = (int)item["citiao2"].n;
                    int citiao3 = (int)item["citiao3"].n;
                    int citiao4 = (int)item["citiao4"].n;
                    int citiao5 = (int)item["citiao5"].n;
                    int hand = (int)item["hand"].n;
                    string img = item["img"].str;
                    string tzname = item["tzname"].str;
                    if(!tzname.Equals("")&&!dictionary.ContainsKey(tzname))
                    {
                        dictionary.Add(tzname, true);
                    }
                    int tzid = (int)item["tzid"].n;
                    int tzmax = (int)item["tzmax"].n;
                    int tznow = (int)item["tznow"].n;
                    Player.WeaponType weaponType = (Player.WeaponType)Enum.Parse(typeof(Player.WeaponType), item["weaponType"].str);
                    Equipment.EquipmentType equipmentType = (Equipment.EquipmentType)Enum.Parse(typeof(Equipment.EquipmentType), equipType);
                    newItem = new Equipment(id, name, itemtype, reality, description, image, attack, defensive, shield, hp,fire,ice,electricity,light,wind,equipmentType, citiao1, citiao2, citiao3, citiao4,citiao5,hand,img,tzname,tzid,tzmax,tznow,t,weaponType);
                    break;
                default:
                    break;
            }
            itemlist.Add(newItem);

        }
        // Equipment objects go to EquipmentList, and every other item's ID goes to ScrollList.
        foreach (var item in itemlist)
        {
            if (item.itemType == Item.ItemType.Equipment)
            {
                EquipmentList.Add(item);
            }
            else
            {
                ScrollList.Add(item.ID);
            }

        }
        // Each piece lands in at most one quality pool; a quality outside these five goes into
        // none.
        foreach (var item in EquipmentList)
        {

            if (item.quality == Item.ItemQuality.common)
            {
                CommonEquipment.Add(item.ID);
            }
            else if (item.quality == Item.ItemQuality.uncommon)
            {
                UncommonEquipment.Add(item.ID);
            }
            else if (item.quality == Item.ItemQuality.epic)
            {
                EpicEquipment.Add(item.ID);
            }
            else if (item.quality == Item.ItemQuality.legend)
            {
                LegendEquipment.Add(item.ID);
            }
            else if (item.quality == Item.ItemQuality.unique)
            {
                UniqueEquipment.Add(item.ID);
            }
        }
    }
    //通过id查询
    public Item GetItemByID(int id)
    {
        // A linear scan that returns the first item with this ID, or null when none matches.
        foreach (Item item in itemlist)
        {
            if (item.ID == id)
            {
                return item;
            }
        }
        return null;
    }
    //显示物品提示
    public void ShowToolTip(Item item)
    {
        // Tooltips are suppressed while an item is held.
        if (isPickedItem)
        {
            return;
        }
        toolTip.Show(item);
        isToolTipShow = true;
    }
    //隐藏物品提示
    public void HideToolTip()
    {
        toolTip.Hide();
        isToolTipShow = false;
    }

    //拿起物品
    public void PickedUpItem(Item item, int amount, GameObject slot, int type)
    {

        // Loads the item and amount into the held UI and records the source slot and a type code
        // on its PickedItem component; EqumentSlot passes 2.
        pickedItem.SetItem(item, amount);
        pickedItem.Show();
        PickedItem pickedItem2 = this.PickedItem.transform.GetComponent<PickedItem>();
        pickedItem2.slot = slot;
        pickedItem2.type = type;
        isPickedItem = true;
        toolTip.Hide();
    }
    //丢弃物品
    public void RemoveItem()
    {
        //移除物品
        isPickedItem = false;
        // Only the held state is cleared; the item is not put back anywhere.
        pickedItem.Hide();
    }
    /// <summary>
    /// Counts the set that the incoming piece belongs to once it is equipped; tzid 0 means no set.
    /// Equipped pieces are the first five children of 其余装备 plus the first child of 装备. Those with
    /// the same tzid, together with the incoming piece, all get tznow set to their count, and the
    /// bonus opens when that count reaches tzmax. Example: two equipped pieces of a three-piece set
    /// plus this one give tznow 3 and open the bonus.
    /// </summary>
    public void tz(wupin wupin)
    {
        List<Transform> equippedItems = new List<Transform>();
        List<wupin> wList = new List<wupin>();
        if (wupin.tzid == 0)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject equip1 = GameObject.Find("Canvas/KnaspickPanal/Charater/装备/其余装备");
            if (equip1.transform.GetChild(i).childCount > 0)
            {
                equippedItems.Add(equip1.transform.GetChild(i).GetChild(0));
            }
        }
        GameObject equip = GameObject.Find("Canvas/KnaspickPanal/Charater/装备");
        if (equip.transform.GetChild(0).childCount > 0)
        {
            equippedItems.Add(equip.transform.GetChild(0).GetChild(0));

        }
        // With no equipped piece at all, this block is skipped and the incoming piece keeps its
        // old tznow.
        if (equippedItems.Count > 0)
        {
            foreach (var item in equippedItems)
            {
                var wupinN = (wupin)item.GetComponent<ItemUI>().Item;
                if (wupin.tzid == wupinN.tzid)
                {
                    wList.Add(wupinN);
                }
            }
            // The incoming piece is added by hand because EqumentSlot calls tz before the piece is
            // in the slot.
            wList.Add(wupin);
            foreach (var item in wList)
            {
                item.tznow = wList.Count;
            }
            // Each equipped UI is redrawn with SetItem, which also resets its count to 1.
            foreach (var item in equippedItems)
            {
                var wupinN = item.GetComponent<ItemUI>();
                wupinN.SetItem(wupinN.Item);

            }
            if (wupin.tznow == wupin.tzmax)
            {
                MonoSingleton<SuitEquipment>.instance.OpenSuitEquipment(wupin.tzname);
            }

        }
        equippedItems.Clear();
        wList.Clear();
    }
    /// <summary>
    /// Runs when a piece is removed. tzid 0 means no set. Other equipped pieces in the set lose one
    /// from tznow, and the set bonus closes if the set was complete. Example: three pieces at tznow 3
    /// leave two at 2.
    /// </summary>
    public void tzoff(wupin wupin)
    {
        List<Transform> equippedItems = new List<Transform>();
        List<wupin> wList = new List<wupin>();
        if (wupin.tzid == 0)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject equip1 = GameObject.Find("Canvas/KnaspickPanal/Charater/装备/其余装备");
            if (equip1.transform.GetChild(i).childCount > 0)
            {
                equippedItems.Add(equip1.transform.GetChild(i).GetChild(0));
            }
        }
        GameObject equip = GameObject.Find("Canvas/KnaspickPanal/Charater/装备");
        if (equip.transform.GetChild(0).childCount > 0)
        {
            equippedItems.Add(equip.transform.GetChild(0).GetChild(0));

        }
        if (equippedItems.Count > 0)
        {
            Debug.Log(equippedItems.Count>0);
            foreach (var item in equippedItems)
            {

                var wupinN = (wupin)item.GetComponent<ItemUI>().Item;
                // Matching also requires a different ID, so the removed piece is not counted even
                // while its UI is still in the slot.
                if (wupin.tzid == wupinN.tzid && wupin.ID != wupinN.ID)
                {
                    Debug.Log(wupin.ID);
                    Debug.Log(wupinN.ID);
                    wList.Add(wupinN);
                }

            }
            if (wList.Count > 0)
            {
                Debug.Log(wList.Count > 0);
                foreach (var item in wList)
                {
                    item.tznow -= 1;
                }
                // This reads the removed piece's tznow before it is reset, so breaking a full set
                // closes the bonus.
                if (wupin.tznow == wupin.tzmax)
                    MonoSingleton<SuitEquipment>.instance.CloseSuitEquipment(wupin.tzname);
            }
            // The removed piece's own count goes back to 1.
            wupin.tznow = 1;
            foreach (var item in equippedItems)
            {
                var wupinN = item.GetComponent<ItemUI>();
                wupinN.SetItem(wupinN.Item);

            }
        }
        equippedItems.Clear();
        wList.Clear();
    }
}
