using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务项预制体：显示一个任务的进度与奖励，按钮接受（或放弃）任务
/// </summary>
public class TaskItem : MonoBehaviour
{
    [Tooltip("任务id")]
    public string taskID;
    [Tooltip("任务进度部分，每个完成条件一个")]
    public TaskItemProcess[] processes;
    [Tooltip("任务奖励部分，每个奖励一个")]
    public TaskItemReward[] rewards;
    [Tooltip("接受任务按钮")]
    public Button getButton;

    /// <summary>
    /// 初始化任务项
    /// </summary>
    /// <param name="e">事件内容参数（taskID为任务id）</param>
    public void AgentsInit(TaskEventArgs e)
    {
        taskID = e.taskID;
        Task task = MonoSingleton<TaskManager>.instance.agentsDictionary[taskID];

        // The prefab carries a fixed number of process and reward children. Each condition or
        // reward fills the one at its index; children left over are hidden. Inactive ones count
        // too: a row given back by a reward is made while the panel is closed.
        processes = GetComponentsInChildren<TaskItemProcess>(true);
        for (int i = 0; i < processes.Length; i++)
        {
            if (i < task.taskConditions.Count)
            {
                processes[i].id.text = task.taskConditions[i].id;
                processes[i].now.text = task.taskConditions[i].nowAmount.ToString();
                processes[i].target.text = task.taskConditions[i].targetAmount.ToString();
            }
            else
            {
                processes[i].gameObject.SetActive(false);
            }
        }
        rewards = GetComponentsInChildren<TaskItemReward>(true);
        for (int i = 0; i < rewards.Length; i++)
        {
            if (i < task.taskRewards.Count)
            {
                rewards[i].id.text = task.taskRewards[i].id;
                rewards[i].amount.text = task.taskRewards[i].amount.ToString();
            }
            else
            {
                rewards[i].gameObject.SetActive(false);
            }
        }

        getButton = transform.Find("GetButton").GetComponent<Button>();
        getButton.onClick.AddListener(OnGetButtonClick);
    }

    /// <summary>
    /// 按钮：未接受则接受任务，已接受则放弃任务
    /// </summary>
    public void OnGetButtonClick()
    {
        if (MonoSingleton<TaskManager>.instance.agentsDictionary[taskID].isGet)
        {
            MonoSingleton<TaskManager>.instance.CancelTask(taskID);
        }
        else
        {
            MonoSingleton<TaskManager>.instance.GetTask(taskID);
        }
    }
}
