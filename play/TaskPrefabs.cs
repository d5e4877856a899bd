using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    static partial class Prefabs
    {
        /// <summary>
        /// "TaskItem", the row of one task (TaskAgents loads it by that name): 50 high, two TaskItemProcess and two
        /// TaskItemReward children with their Texts (the most a task of the data has), and GetButton.
        /// </summary>
        static partial void RegisterTasks()
        {
            GameObject row = new GameObject("TaskItem", typeof(RectTransform), typeof(TaskItem));
            row.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 50);
            row.transform.localPosition = new Vector3(0, -25, 0);
            for (int i = 1; i <= 2; i++)
            {
                TaskItemProcess process = Scenes.Make("TaskItemProcess" + i, row, typeof(RectTransform), typeof(TaskItemProcess)).GetComponent<TaskItemProcess>();
                process.id = Label(process.gameObject, "id");
                process.now = Label(process.gameObject, "now");
                process.target = Label(process.gameObject, "target");
            }
            for (int i = 1; i <= 2; i++)
            {
                TaskItemReward reward = Scenes.Make("TaskItemReward" + i, row, typeof(RectTransform), typeof(TaskItemReward)).GetComponent<TaskItemReward>();
                reward.id = Label(reward.gameObject, "id");
                reward.amount = Label(reward.gameObject, "amount");
            }
            Scenes.Make("GetButton", row, typeof(RectTransform), typeof(Image), typeof(Button));
            Resources.registry["TaskItem"] = row;
        }

        static Text Label(GameObject parent, string name) => Scenes.Make(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
    }
}
