/*
 * Shows the sprites in 图像池 on the Images of this object's children, one per child slot, and pages
 * through them in rounds when there are more sprites than slots. 装填图像 and 弹出图像 change the pool and
 * recompute 轮次计数. Each frame Update fills the slots for the current round and advances the round
 * every 显示周期 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuffShower : MonoBehaviour
{
    [SerializeField]
    private float 显示周期=0.2f;
    List<Sprite> 图像池 = new List<Sprite>();
    List<Image> 显示器池=new List<Image>();
    private float 显示计时; //需要循环播放一闪一闪的行为
    private int 空闲指示器;
    private int 显示器数;
    private int 显示轮次计数;
    private int 轮次计数;
    void Start()
    {
        显示器数 = this.transform.childCount;
        显示计时 = 显示周期;
        for (int i = 0; i < 显示器数; i++)
        {
            显示器池.Add(this.transform.GetChild(i).GetComponent<Image>());
            显示器池[i].color = 全透明;
        }
    }
    private Color 全透明=new Color(1, 1, 1, 0);
    private Color 非透明=new Color(1, 1, 1, 1);
    private Image 获取空闲显示器()
    {
        if(空闲指示器<显示器数)
        return 显示器池[空闲指示器];
        else return null;
    }
    public void 装填图像(Sprite sp)
    {
        图像池.Add(sp);
        轮次计数 =图像池.Count/显示器数+1;
    }
    public void 弹出图像(Sprite sp)
    {
        图像池.Remove(sp);
        轮次计数 = 图像池.Count / 显示器数+1;
    }
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < 显示器数; i++)
        {
            // Slot i shows sprite round*slots+i; in round 1 three slots show sprites 3, 4 and 5.
            if (图像池.Count > 显示轮次计数 * 显示器数 + i && 图像池 [显示轮次计数 * 显示器数 + i]!=null)
            {
                显示器池[i].sprite = 图像池[显示轮次计数 * 显示器数 + i];
                显示器池[i].color = 非透明;
            }
            else
            {
                显示器池[i].color = 全透明;
            }
            
        }
        // When every sprite fits in the slots, paging stops on round 0 and the timer is refilled,
        // so a later overflow waits a full period before the page changes.
        if(图像池.Count<=显示器池.Count)
        {
            显示轮次计数 = 0;
            显示计时 = 显示周期;
            return;
        }
        显示计时 -= Time.deltaTime;
        if(显示计时< 0)
        {
            // With 7 sprites and 3 slots 轮次计数 is 3, so the round steps 0, 1, 2, 3, 4 and then
            // returns to 0.
            if(显示轮次计数 <=轮次计数)
            {
                显示轮次计数++; 
            }
            else 
            {
                显示轮次计数 = 0;
            }
            显示计时 = 显示周期;
        }
       
    }
}
