using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// 任务管理者：读入任务xml，接受、放弃任务，按消息推进已接受任务的条件并发放奖励
/// </summary>
public class TaskManager : MonoSingleton<TaskManager>
{
    [Tooltip("任务xml名字（Resources下的TextAsset）")]
    public string taskFileName = "Task";
    /// <summary>
    /// 任务xml的根节点，子节点为各个任务
    /// </summary>
    public XElement rootElement;
    /// <summary>
    /// 管理者任务字典Dictionary<任务id，任务>
    /// </summary>
    public Dictionary<string, Task> agentsDictionary = new Dictionary<string, Task>();

    /// <summary>
    /// 接受任务事件
    /// </summary>
    public event EventHandler<TaskEventArgs> getEvent;
    /// <summary>
    /// 完成任务领奖事件
    /// </summary>
    public event EventHandler<TaskEventArgs> rewardEvent;
    /// <summary>
    /// 放弃任务事件
    /// </summary>
    public event EventHandler<TaskEventArgs> cancelEvent;

    private void Start()
    {
        rootElement = XElement.Parse(Resources.Load<TextAsset>(taskFileName).text);
        MonoSingleton<MesManager>.instance.checkEvent += CheckTask;
        StartCoroutine(StartInitPanel());
    }

    IEnumerator StartInitPanel()
    {
        // TaskAgents sits on the task panel, which starts hidden: wait until R has shown it and
        // its own Start has found its content and loaded the TaskItem prefab.
        TaskAgents agents = null;
        while (agents == null || agents.item == null)
        {
            yield return null;
            agents = FindObjectOfType<TaskAgents>();
        }
        agents.InitPanel(rootElement);
    }

    /// <summary>
    /// 接受任务
    /// </summary>
    /// <param name="id">任务id</param>
    public void GetTask(string id)
    {
        agentsDictionary[id].isGet = true;
        if (getEvent != null)
        {
            getEvent(this, new TaskEventArgs() { taskID = id });
        }
    }

    /// <summary>
    /// 放弃任务，进度清零
    /// </summary>
    /// <param name="id">任务id</param>
    public void CancelTask(string id)
    {
        agentsDictionary[id].Reset();
        if (cancelEvent != null)
        {
            cancelEvent(this, new TaskEventArgs() { taskID = id });
        }
    }

    /// <summary>
    /// 消息到来时推进已接受任务的条件，全部完成则发放奖励
    /// </summary>
    /// <param name="sender">发消息者</param>
    /// <param name="e">事件内容参数（id为目标RoleName，amount为数量）</param>
    public void CheckTask(object sender, TaskEventArgs e)
    {
        foreach (Task task in agentsDictionary.Values)
        {
            if (task.isGet)
            {
                task.Check(e);
                if (task.IsFinish())
                {
                    Reward(task);
                }
            }
        }
    }

    /// <summary>
    /// 发放奖励：奖励物品放入背包，任务重置后可再次接受
    /// </summary>
    /// <param name="task">完成的任务</param>
    void Reward(Task task)
    {
        foreach (TaskReward reward in task.taskRewards)
        {
            // The bag stores one item per call; ids below 1000 stack in one slot.
            for (int i = 0; i < reward.amount; i++)
            {
                knapsack.Instence.StoreItem(ItemManager.Instance.GetItemByID(int.Parse(reward.id)));
            }
        }
        task.Reset();
        if (rewardEvent != null)
        {
            rewardEvent(this, new TaskEventArgs() { taskID = task.taskID });
        }
    }
}
