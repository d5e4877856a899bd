/*
 * Shows a dialogue text line by line with a typewriter effect and optional face images.
 * DialogBoxInit splits the text into lines, activates the box and starts SetTextUI, which types
 * one line and then, after half a second, calls NextParagraph to start the next. Pressing the talk
 * key while a line is typing shows the full line at once. When the lines run out, NextParagraph
 * resets the index and hides the box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogBox : MonoSingleton<DialogBox>
{
    int index;
    private bool 是否逐字显示 = true;
    private bool 是否对话中;

    public KeyCode 对话键 = KeyCode.E;
    GameObject thisGameObject;

    Coroutine _SetTextUI;

    [SerializeField] private Text textLable;
    [SerializeField] private Image faceImg;

    private float checkTime = 0.1f;
    private string dalogTXT;
    private List<string> textList = new List<string>();


    void Start()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(对话键))
        {
            NextParagraph();
        }
    }

    /// <summary>
    /// It advances only between lines, when 是否对话中 is false. During typing it just clears 是否逐字显示,
    /// which makes the typing loop break early.
    /// </summary>
    void NextParagraph()
    {
        if (!是否对话中)
        {
            if (_SetTextUI != null)
            {
                StopCoroutine(_SetTextUI);
            }

            if (index >= textList.Count)
            {
                index = 0;
                gameObject.SetActive(false);
                return;
            }

            _SetTextUI = StartCoroutine(SetTextUI());
        }
        else
        {
            if (是否逐字显示)
            {
                是否逐字显示 = !是否逐字显示;
            }
        }
    }

    public void DialogBoxInit(string thisDalogTXT)
    {
        dalogTXT = thisDalogTXT;
        GetTextFromFile();
        gameObject.SetActive(true);
        _SetTextUI = StartCoroutine(SetTextUI());
    }

    public bool IsActive()
    {
        if (thisGameObject == null)
        {
            thisGameObject = gameObject;
        }
        return thisGameObject.activeSelf;
    }

    public void CloseDialogBox()
    {
        是否对话中 = false;
        是否逐字显示 = true;
        //如果脚本类引用没有被赋值，则让它得到它自己
        if (thisGameObject == null)
        {
            thisGameObject = gameObject;
        }
        // Deactivating the GameObject also stops the running SetTextUI coroutine in Unity.
        thisGameObject.SetActive(false);
    }


    System.Collections.IEnumerator SetTextUI()
    {
        是否对话中 = true;
        // A line such as [smile] names a face image: Substring from 1 with length IndexOf("]") -
        // 1, here 6 - 1, yields smile, which is loaded from Img/FaceImg. That line is consumed
        // without being typed.
        if (textList[index].IndexOf("]") > textList[index].IndexOf("["))
        {

            Texture2D tempImg = (Texture2D)Resources.Load("Img/FaceImg/" + textList[index].Substring(1, textList[index].IndexOf("]") - 1));
            Debug.Log(tempImg);
            faceImg.sprite = Sprite.Create(tempImg, new Rect(0, 0, tempImg.width, tempImg.height), new Vector2(0.5f, 0.5f));
            index++;
            // A face line at the end has no line to type: the dialogue ends.
            if (index >= textList.Count)
            {
                是否对话中 = false;
                NextParagraph();
                yield break;
            }
        }
        textLable.text = "";
        for (int i = 0; i < textList[index].Length; i++)
        {
            if (!是否逐字显示)
            {
                break;
            }
            textLable.text += textList[index][i].ToString();
            yield return new WaitForSeconds(checkTime);
        }
        是否逐字显示 = true;
        textLable.text = textList[index];
        index++;
        checkTime = 0.1f;
        是否对话中 = false;
        // The pause keeps the finished line on screen before NextParagraph runs; the next line
        // then follows without another key press.
        yield return new WaitForSeconds(0.5f);
        NextParagraph();
    }

    private void GetTextFromFile()
    {
        textList.Clear();
        index = 0;

        var lineData = dalogTXT.Split('\n');

        foreach (var line in lineData)
        {
            textList.Add(line);
        }
    }
}
