using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ÈÎÎñ½±Àø
/// </summary>
public class TaskReward 
{
    [Tooltip("½±ÀøÎïÆ·id")]
    public string id;
    [Tooltip("»ñµÃÊýÁ¿")]
    public int amount;

    /// <summary>
    /// ¹¹Ôìº¯Êý
    /// </summary>
    /// <param name="id">½±ÀøÎïÆ·id</param>
    /// <param name="amount">»ñµÃÊýÁ¿</param>
    public TaskReward(string id,int amount)
    {
        // Values are stored as given, with no check on an empty id or a negative amount.
        this.id=id;
        this.amount=amount;
    }
}

/// <summary>
/// ÈÎÎñ½±ÀøÔ¤ÖÆ¶ÔÏó
/// </summary>
public class TaskItemReward : MonoBehaviour
{
    /// <summary>
    /// Text references only, filled elsewhere.
    /// </summary>
    [Tooltip("½±ÀøÎïÆ·id")]
    public Text id;
    [Tooltip("»ñµÃÊýÁ¿")]
    public Text amount;
    [Tooltip("Ã¿¸ä½±ÀøÐÇÐÇ")]
    public Text thisStar;
}
