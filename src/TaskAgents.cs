/*
 * Keeps a scrolling list of task rows, one per task id, built from the TaskItem prefab under
 * TaskPanal/Content. Rows stack downward by the prefab height, and the content height grows to fit
 * them. Start must run first: it caches the container and prefab and subscribes to TaskManager,
 * where getEvent removes a row and rewardEvent and cancelEvent add one. InitPanel creates ids
 * TASK1 to TASKn from the XML child count, registering a Task for each in
 * TaskManager.agentsDictionary and adding its row.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ÈÎÎñÖ´ÐÐ
/// </summary>
public class TaskAgents : MonoSingleton<TaskAgents>
{
    /// <summary>
    /// These inspector values are overwritten in Start.
    /// </summary>
    [Tooltip("ÈÎÎñÃæ°åÄÚÈÝÒ³ÃæÈÝÆ÷")]
    public GameObject content;
    [Tooltip("ÈÎÎñÃæ°åÄÚÈÝÒ³ÃæÈÝÆ÷µÄ¿í¸ß")]
    public Vector2 contentSize;
    [Tooltip("ÈÎÎñÏîÔ¤ÖÆÌå")]
    public GameObject item;
    [Tooltip("ÈÎÎñÏîÔ¤ÖÆÌåµÄ¸ß¶È")]
    public float itemHeight;
    [Tooltip("ÈÎÎñÏîÔ¤ÖÆÌåµÄ±¾µØÎ»ÖÃ")]
    public Vector3 itemLocalPos;
    /// <summary>
    /// Holds the last id that InitPanel generated.
    /// </summary>
    [Tooltip("ÈÎÎñxmlÃû×Ö")]
    public string tasks;


    /// <summary>
    /// ¹ÜÀíÕßÈÎÎñ×ÖµäDictionary<ÈÎÎñid£¬¹ÜÀí×ÖµäÏî>
    /// </summary>
    public Dictionary<string,TaskItem> dictionary = new Dictionary<string,TaskItem>();

    private void Start()
    {
        content = transform.Find("TaskPanal/Content").gameObject;
        contentSize = content.GetComponent<RectTransform>().sizeDelta;

        // Resources.Load returns null when the asset is missing, and the next line then fails.
        item = Resources.Load("TaskItem") as GameObject;

        itemHeight = item.GetComponent<RectTransform>().rect.height;
        // The prefab's own local position is used as the top row's position.
        itemLocalPos = item.transform.localPosition;

        MonoSingleton<TaskManager>.instance.getEvent += RemoveItem;
        MonoSingleton<TaskManager>.instance.rewardEvent += AddItem;
        MonoSingleton<TaskManager>.instance.cancelEvent += AddItem;


    }

    /// <summary>
    /// ³õÊ¼»¯ÈÎÎñÃæ°å
    /// </summary>
    /// <param name="rootElement"></param>
    public void InitPanel(XElement rootElement)
    {
        //»ñÈ¡ÈÎÎñÎÄ¼þµÄ¸ù½Úµã²»Í¬ÈÎÎñµÄ¸öÊý
        int num = 0;
        // Elements are only counted; ids come from the index, so three children give TASK1, TASK2
        // and TASK3.
        foreach (var item in rootElement.Elements())
        {
            num++;
        }
        //¸ù¾ÝÊýÁ¿Éú³ÉÈÎÎñÏîÔ¤ÖÆÌå£¬²¢¶Ôid¡¢µ±Ç°Êýºò¡¢¡¢ÆôÓÃÕß¼õ½øÐÐ³õÊ¼»¯
        for (int i = 1; i <= num; i++)
        {
            tasks = "TASK" + i;
            //¹ÜÀíÕß×ÖµäÖÐÃ»ÓÐÕâ¸ö¶«Î÷¾Í´´½¨¶«Î÷Ìí¼Ó½øÈ¥
            if (!MonoSingleton<TaskManager>.instance.agentsDictionary.ContainsKey(tasks))
            {
                MonoSingleton<TaskManager>.instance.agentsDictionary.Add(tasks, new Task(tasks));
            }
            //Ìí¼ÓÄÚÈÝÐÅÏ¢ÃèÊö
            AddItem(this,new TaskEventArgs()
            {
                taskID=tasks
            });
            

        }
        
        
    }

    /// <summary>
    /// Ìí¼ÓÄÚÈÝ
    /// </summary>
    /// <param name="sender">·¢ÏûÏ¢Õß</param>
    /// <param name="e">ÊÂ¼þÄÚÈÝ²ÎÊý</param>
    public void AddItem(object sender, TaskEventArgs e)
    {
        // Duplicate ids are ignored, so a repeated reward or cancel event adds no second row.
        if (!dictionary.ContainsKey(e.taskID))
        {
            GameObject obj = Instantiate(item);
            obj.transform.localScale = new Vector3(1,1,1);
            obj.transform.parent = content.transform;
            // With itemLocalPos.y at 0, an itemHeight of 50 and two existing rows, the new row
            // lands at y -100.
            obj.transform.localPosition = new Vector3(itemLocalPos.x, itemLocalPos.y-dictionary.Count*itemHeight, 0);
            TaskItem taskItem = obj.GetComponent<TaskItem>();
            dictionary.Add(e.taskID, taskItem);
            taskItem.AgentsInit(e);
            // With a content height of 300 and rows 50 high, the size changes only from the sixth
            // row on, reaching 350 at seven rows.
            if (contentSize.y <= dictionary.Count * itemHeight )
                content.GetComponent<RectTransform>().sizeDelta=new Vector2(contentSize.x,dictionary.Count*itemHeight);
        }
    }

    /// <summary>
    /// ÒÆ³öÈÎÎñ×Öµä
    /// </summary>
    /// <param name="sender">·¢ÏûÏ¢Õß</param>
    /// <param name="e">ÊÂ¼þÄÚÈÝ²ÎÊý</param>
    public void RemoveItem(object sender, TaskEventArgs e)
    {
        // Unknown ids are ignored.
        if (dictionary.ContainsKey(e.taskID))
        {
            TaskItem value = dictionary[e.taskID];
            // The entry leaves the dictionary before the restack, so the deferred Destroy does not
            // leave a gap.
            dictionary.Remove(e.taskID);
            Destroy(value.gameObject);

            int i = 0;
            // Remaining rows are packed from the top in the order the dictionary enumerates them.
            foreach (var item in dictionary)
            {
                item.Value.gameObject.transform.localPosition = new Vector3(itemLocalPos.x, itemLocalPos.y - i * itemHeight, 0);
                i++;
            }
            // The content shrinks back to its original size once the rows fit in it.
            if (contentSize.y <= dictionary.Count * itemHeight)
                content.GetComponent<RectTransform>().sizeDelta = new Vector2(contentSize.x, dictionary.Count * itemHeight);
            else
                content.GetComponent<RectTransform>().sizeDelta = contentSize;

        }
    }
}
