/*
 * Draws one item in a slot. SetItem stores the item and count, picks a sprite by item class and t,
 * sizes and turns weapons, and shows the count only when it is above 1. The Image and Text are
 * found lazily on first use. change swaps contents with another ItemUI, which EqumentSlot uses for
 * equipment swaps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUI : MonoBehaviour
{
    [SerializeField]
    private int id;
    private Image ItemImage;
    private Text numtext;
    private Vector3 weaponRotation = new Vector3(0, 0, -90);
    public Item Item { get; set; }
    public int num { get; set; }
    private Image image
    {
        //返回ItenMage的值
        get
        {
            if (ItemImage == null)
            {
                //拿到组??身上的Image组件
                ItemImage = GetComponent<Image>();
            }
            return ItemImage;
        }
    }
    private Text Text
    {
        //返回Texi的值
        get
        {
            // GetComponentInChildren with true also finds a Text on an inactive child.
            if (numtext == null)
            {
                //拿到组件身上以及子物体上上的Text组件
                numtext = GetComponentInChildren<Text>(true);
            }
            return numtext;
        }
    }
    public void SetItem(Item item, int num = 1)
    {
        id = item.ID;
        // Scale and rotation reset on every call, so a reused UI loses the larger weapon scale and turn.
        image.transform.localScale=new Vector2(0.57f, 0.57f);
        this.gameObject.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;

        Item = item;
        this.num = num;
        if (item is wupin)
        {
            wupin wupin = (wupin)item;
            // t 0 loads a single sprite at Image; t 1 and 2 load the sheet at that path and take
            // its first or second sprite.
            if (wupin.t == 0)
            {
                //设置的物品对应的图出片
                image.sprite = Resources.Load<Sprite>(item.Image);
            }
            if (wupin.t == 1)
            { 
                Sprite[] sprites = Resources.LoadAll<Sprite>(item.Image);
                image.sprite = sprites[0];
            }
            if (wupin.t == 2)
            {
                Sprite[] sprites = Resources.LoadAll<Sprite>(item.Image);
                image.sprite = sprites[1];
            }
            
        }
        if (item is Scroll)
        {
            image.sprite = Resources.Load<Sprite>(item.Image);
        }
        if (item is Equipment)
        {
            Equipment equipment = (Equipment)item;
            if (equipment.t == 0)
            {
                //设置的物品对应的图出片
                image.sprite = Resources.Load<Sprite>(item.Image);
                
                // Only weapon Equipment with t 0 gets the larger 0.945 scale and the
                // weaponRotation turn; everything else keeps the 0.57 scale set above.
                if(equipment.EquipType == Equipment.EquipmentType.weapon) 
                {
                    image.transform.localScale = new Vector2(0.945f, 0.945f);
                    this.gameObject.GetComponent<RectTransform>().localEulerAngles = weaponRotation;
                }
            }
            if (equipment.t == 1)
            {
                Sprite[] sprites = Resources.LoadAll<Sprite>(item.Image);
                image.sprite = sprites[0];
            }
            if (equipment.t == 2)
            {
                Sprite[] sprites = Resources.LoadAll<Sprite>(item.Image);
                image.sprite = sprites[1];
            }
        }
        //判断数量是否大于1
        //大于1显示物品角标
        if (num > 1)
        {
            Text.text = num.ToString();
        }
        else
        {
            // A count of 1 or less shows no number.
            Text.text = null;
        }
    }

    /// <summary>
    /// Copies another UI's item and count into this one.
    /// </summary>
    public void SetItemUI(ItemUI itemUI)
    {
        SetItem(itemUI.Item, itemUI.num);
    }
    public void addnum(int num = 1)
    {
        // The count grows by exactly one, because the argument is replaced by the current count
        // first. Example: num 2 becomes 3 and the label shows 3.
        num = this.num;
        num++;
        //判断数量是否大于1
        //大于1显示物品角标
        this.num = num;
        if (num > 1)
        {
            Text.text = num.ToString();
        }
        else
        {
            Text.text = null;
        }
    }

    //显示图片
    public void Show()
    {
        this.gameObject.SetActive(true);
    }
    //隐藏图片
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    //位置局部更改
    public void SetLocalPosition(Vector2 position)
    {
        transform.localPosition = position;
    }

    public void change(ItemUI itemui)
    {
        // The other UI's item and count are saved first, since its SetItem overwrites them.
        Item tem=itemui.Item;
        int num1=itemui.num;
        itemui.SetItem(Item, num);
        SetItem(tem, num1);
    }
}
