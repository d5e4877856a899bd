/*
 * Drains an Image's fill from full to empty over a given time in 0.1 s steps; a new call restarts
 * the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 冲刺缓冲 : MonoBehaviour
    
{
    Image image;
    float maxTime= 0;
    float nowTime;
    float 缓冲刷新时间;
    WaitForSeconds 缓冲刷新间隔;
    Coroutine 缓冲协程;
    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
        缓冲刷新时间 = 0.1f;
        缓冲刷新间隔 = new WaitForSeconds(缓冲刷新时间);
    }

    //直接输入最大时间
    public void 开始缓冲(float 最大缓冲时间)
    {
        nowTime=maxTime = 最大缓冲时间;
        if(缓冲协程 != null)
        {
            StopCoroutine(缓冲协程);
        }
        缓冲协程= StartCoroutine(缓冲());

    }
    private IEnumerator 缓冲()
    {
        float 时间记录 = Time.realtimeSinceStartup;
        // For example, 0.5 gives fills of about 0.8, 0.6, 0.4, 0.2 and 0; a time of 0 or less
        // skips the loop and leaves the fill unchanged.
        while (nowTime > 0)
        {
            yield return 缓冲刷新间隔;
            nowTime -= 缓冲刷新时间;
            image.fillAmount = nowTime / maxTime;
        }

    }
}
