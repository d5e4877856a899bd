using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// 任务：一个任务id下的完成条件与奖励，从TaskManager读入的任务xml中取得
/// </summary>
public class Task
{
    /// <summary>
    /// 任务id，即任务xml根节点下的子节点名（TASK1、TASK2……）
    /// </summary>
    public string taskID;
    /// <summary>
    /// 是否已接受
    /// </summary>
    public bool isGet;
    /// <summary>
    /// 任务完成条件（击杀目标RoleName与数量）
    /// </summary>
    public List<TaskCondition> taskConditions = new List<TaskCondition>();
    /// <summary>
    /// 任务奖励（物品id与数量）
    /// </summary>
    public List<TaskReward> taskRewards = new List<TaskReward>();

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">任务id</param>
    public Task(string id)
    {
        taskID = id;
        // The task element is named after its id, e.g. <TASK1>, with TaskCondition and TaskReward
        // children.
        XElement taskElement = MonoSingleton<TaskManager>.instance.rootElement.Element(id);
        foreach (XElement condition in taskElement.Elements("TaskCondition"))
        {
            taskConditions.Add(new TaskCondition(condition.Attribute("id").Value, 0, int.Parse(condition.Attribute("targetAmount").Value)));
        }
        foreach (XElement reward in taskElement.Elements("TaskReward"))
        {
            taskRewards.Add(new TaskReward(reward.Attribute("id").Value, int.Parse(reward.Attribute("amount").Value)));
        }
    }

    /// <summary>
    /// 推进子目标：id相同的条件加上数量
    /// </summary>
    /// <param name="e">事件内容参数（id为目标RoleName，amount为数量）</param>
    public void Check(TaskEventArgs e)
    {
        foreach (TaskCondition condition in taskConditions)
        {
            if (condition.id == e.id)
            {
                condition.nowAmount += e.amount;
                // A condition counts as finished once nowAmount reaches targetAmount.
                if (condition.nowAmount >= condition.targetAmount)
                {
                    condition.isFinish = true;
                }
            }
        }
    }

    /// <summary>
    /// 所有条件是否都已完成
    /// </summary>
    public bool IsFinish()
    {
        foreach (TaskCondition condition in taskConditions)
        {
            if (!condition.isFinish)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 任务进度，如 "TASK1 已接受 Enemy-1 1/3"
    /// </summary>
    public override string ToString()
    {
        string text = isGet ? taskID + " 已接受" : taskID;
        foreach (TaskCondition condition in taskConditions)
        {
            text += " " + condition.id + " " + condition.nowAmount + "/" + condition.targetAmount;
        }
        return text;
    }

    /// <summary>
    /// 重置进度：完成领奖或放弃后，任务回到未接受状态
    /// </summary>
    public void Reset()
    {
        isGet = false;
        foreach (TaskCondition condition in taskConditions)
        {
            condition.nowAmount = 0;
            condition.isFinish = false;
        }
    }
}
