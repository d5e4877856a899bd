using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 物品提示框: shows an item's tooltip text in its Text.
/// </summary>
public class ToolTip : MonoBehaviour
{
    //显示提示
    public void Show(Item item)
    {
        gameObject.SetActive(true);
        GetComponentInChildren<Text>().text = item.GetToolTipText();
    }
    //隐藏提示
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    //位置局部更改
    public void SetLocalPosition(Vector2 position)
    {
        transform.localPosition = position;
    }
}
