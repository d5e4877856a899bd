/*
 * Holds one goal's id, current and target amounts, and a finish flag; the constructor sets the
 * first three, so isFinish starts false.
 */
using UnityEngine;

/// <summary>
/// ÈÎÎñÍê³ÉÐÅÏ¢Àà
/// </summary>
public class TaskCondition
{
    [Tooltip("ÈÎÎñÃèÊö")]
    public string id;
    [Tooltip("ÒÑ½ÓÊÕ")]
    public int nowAmount;
    [Tooltip("Ä¿±êÊýÁ¿")]
    public int targetAmount;
    [Tooltip("ÊÇ·ñÍê³É")]
    public bool isFinish;

    /// <summary>
    /// ¹¹Ôìº¯Êý
    /// </summary>
    /// <param name="id">ÈÎÎñÃèÊö</param>
    /// <param name="nowAmount">ÒÑ½ÓÊÕ</param>
    /// <param name="targetAmount">Ä¿±êÊýÁ¿</param>
    public TaskCondition(string id,int nowAmount,int targetAmount)
    {
        this.id = id;
        this.nowAmount = nowAmount;
        this.targetAmount = targetAmount;
    }
}
