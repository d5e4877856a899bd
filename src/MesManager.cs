using System;
using UnityEngine;

/// <summary>
/// ÏûÏ¢¹ÜÀíÕß
/// </summary>
public class MesManager : MonoSingleton<MesManager>
{
    /// <summary>
    /// ÊÂ¼þ½Óµ¥
    /// </summary>
    public event EventHandler<TaskEventArgs> checkEvent;

    public void Check(TaskEventArgs e)
    {
        // Throws when nobody has subscribed, since checkEvent is then null.
        checkEvent(this, e);
    }
}
