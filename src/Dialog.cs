/*
 * Loads an NPC's dialogue texts from a streaming-assets folder named after its GameObject, and
 * shows a random one in the shared DialogBox when the talk key is pressed. Entering a 2D trigger
 * with a Player-tagged collider that has EntityStatus enables the component, so Update runs.
 * Leaving the trigger disables it and closes the box. Texts are grouped by the prefix of each file
 * name and picked by the StageOfTheGame PlayerPrefs value, which Start sets to 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using UnityEngine;

public class Dialog : MonoBehaviour
{
    private Dictionary<string, List<string>> DialogTXTListDic = new Dictionary<string, List<string>>();

    private KeyCode 对话键;

    [SerializeField] private string theNameOfSpeaker;

    void Start()
    {

        // The speaker name must be set before GetDialogTXTList runs, because the folder path is
        // built from it.
        theNameOfSpeaker = name;
        GetDialogTXTList();
        对话键 = MonoSingleton<DialogBox>.instance.对话键;
        PlayerPrefs.SetInt("StageOfTheGame", 1);
    }
    public void GetDialogTXTList()
    {
        string dirPath = Application.streamingAssetsPath + "/DialogTXT/" + theNameOfSpeaker;
        if (Directory.Exists(dirPath))
        {
            DirectoryInfo dir = new DirectoryInfo(dirPath);

            FileInfo[] contents = dir.GetFiles("*", SearchOption.AllDirectories);

            //迭代加载
            for (int i = 0; i < contents.Length; i++)
            {
                FileInfo thisFile = contents[i];

                if (thisFile.Name.EndsWith(".meta"))
                    continue;

                string thisFileShortName = Path.GetFileNameWithoutExtension(thisFile.ToString());

                // The key is the file name up to the first underscore, so a file named 1_greeting
                // gives the stage key "1"; .meta files were already skipped above.
                string stageNum = thisFileShortName.Substring(0, thisFileShortName.IndexOf("_"));
                //检查列表是否包含这个键，如果没包含，就添加一个新键值和序列表
                if (!DialogTXTListDic.ContainsKey(stageNum))
                {
                    DialogTXTListDic.Add(stageNum, new List<string>());
                }
                //将这个文件添加到这个字典里
                DialogTXTListDic[stageNum].Add(ConfigurationReader.GetConfigFile("DialogTXT/" + theNameOfSpeaker + "/" + thisFileShortName));
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (collision.GetComponent<EntityStatus>() != null)
            {
                this.enabled = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player"))
        {
            if (collision.GetComponent<EntityStatus>() != null)
            {
                this.enabled = false;
                //NPC对话框关闭
                MonoSingleton<DialogBox>.instance.CloseDialogBox();
            }
        }
    }

    void Update()
    {
        // Random.Range with int bounds excludes the upper bound, so the index stays inside the
        // list. No new text starts while the box is already open.
        if (Input.GetKeyDown(对话键))
        {
            if (!MonoSingleton<DialogBox>.instance.IsActive())
                if (DialogTXTListDic.ContainsKey(PlayerPrefs.GetInt("StageOfTheGame").ToString()))
                    MonoSingleton<DialogBox>.instance.DialogBoxInit(DialogTXTListDic[PlayerPrefs.GetInt("StageOfTheGame").ToString()][UnityEngine.Random.Range(0, DialogTXTListDic[PlayerPrefs.GetInt("StageOfTheGame").ToString()].Count)]);
        }
    }
}
