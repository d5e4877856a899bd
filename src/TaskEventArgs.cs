using System;
using UnityEngine;

/// <summary>
/// ÈÎÎñÂß¼­Ê±¿ÌÊÂ¼þ²ÎÊý
/// </summary>
public class TaskEventArgs : EventArgs
{
    /// <summary>
    /// ÈÎÎñÃû
    /// </summary>
    public string taskID;
    /// <summary>
    /// ×ÓÄ¿±êid
    /// </summary>
    public string id;
    /// <summary>
    /// ×ÓÄ¿±êÊýÁ¿
    /// </summary>
    public int amount;
}
