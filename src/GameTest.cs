/*
 * Inspector test harness for drop rarity. It draws a set number of rarities from
 * GameProbabilityHelper for a chosen enemy tag and floor, and counts each tier. It then logs the
 * observed percentages beside the expected ones entered in the inspector. Start must run first,
 * because the counting dictionary is built there.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameTest : MonoBehaviour
{
    public EnemyTag 测试标签;

    public double 测试数 = 100;

    public int 当前层数 = 5;

    public double 普通常数 = 0.5f;

    private double 通常概率;
    public double 稀有概率;
    public double 史诗概率;
    public double 传奇概率;

    private List<int> 通常概率集 = new List<int>();

    private List<int> 稀有概率集 = new List<int>();

    private List<int> 史诗概率集 = new List<int>();

    private List<int> 传奇概率集 = new List<int>();

    public Dictionary<string, List<int>> 概率集合;


    private void Start()
    {
        概率集合 = new Dictionary<string, List<int>>();

        概率集合.Add("通常概率", 通常概率集);
        概率集合.Add("稀有概率", 稀有概率集);
        概率集合.Add("史诗概率", 史诗概率集);
        概率集合.Add("传奇概率", 传奇概率集);
    }

    
    public void 测试()
    {
        // The expected normal share is whatever remains of 100 after the three entered percents.
        // These values are only printed; they are not fed into the draws.
        通常概率 = 100 - 稀有概率 - 史诗概率 - 传奇概率;

        for (int i = 0; i < 测试数; i++)
        {
            测试概率生成(GameProbabilityHelper.GetProbability(测试标签.ToString(), 当前层数));
        }

        概率测试();        
    }

    public void 测试概率生成(Probability tag)
    {
        switch (tag)
        {
            case Probability.Normal:
                // Only the list count matters; the added 0 is a placeholder.
                概率集合["通常概率"].Add(0);
                break;
            case Probability.Uncommon:
                概率集合["稀有概率"].Add(0);
                break;
            case Probability.Epic:
                概率集合["史诗概率"].Add(0);
                break;
            case Probability.Legend:
                概率集合["传奇概率"].Add(0);
                break;
        }
    }

    /// <summary>
    /// 控制台输出概率方法
    /// </summary>
    public void 概率测试()
    {
        Debug.Log("测试概率:");
        // 测试数 is a double, so the division is not truncated: 37 hits out of 100 prints 37.
        Debug.Log("通常概率:    %" + 概率集合["通常概率"].Count / 测试数 * 100 + "    写入概率:    %" + 通常概率);
        Debug.Log("稀有概率:    %" + 概率集合["稀有概率"].Count / 测试数 * 100 + "    写入概率:    %" + 稀有概率);
        Debug.Log("史诗概率:    %" + 概率集合["史诗概率"].Count / 测试数 * 100 + "    写入概率:    %" + 史诗概率);
        Debug.Log("传奇概率:    %" + 概率集合["传奇概率"].Count / 测试数 * 100 + "    写入概率:    %" + 传奇概率);
        Debug.Log("---------------------------------------------");
        // Clearing the tallies makes each run independent of the last.
        概率集合["传奇概率"].Clear();
        概率集合["史诗概率"].Clear();
        概率集合["稀有概率"].Clear();
        概率集合["通常概率"].Clear();
    }

    /// <summary>
    /// 测试方法
    /// </summary>
    public void e()
    {
        // The int Range excludes its max, so rolls run from 1 to 99. With the defaults the
        // threshold is 100 − 0.5 × 5 = 97.5: rolls 1–97 are normal and 98–99 uncommon. The last
        // two branches can only be reached once the threshold drops below 84.
        int 随机数 = Random.Range(1, 100);
        通常概率 = 100-普通常数 * 当前层数;
        if (随机数 < 通常概率)
        {
            Debug.Log("这是一个普通物品");
        }
        else if (随机数 > 通常概率 && 随机数 < (通常概率 + 15))
        {
            Debug.Log("这是一个稀有物品");
        }
        else if (随机数 > (通常概率 + 15) && 随机数 < (通常概率 + 25))
        {
            Debug.Log("这是一个传奇物品");
        }
        else
        {
            Debug.Log("这是一个史诗物品");
        }
    }

    private void 概率生成()
    {
        // Uses the same conditional thresholds as GetProbability, but on the inspector percents.
        // Legend 5 and epic 10 give an epic threshold of 10 / 0.95 ≈ 10.5.
        if (Random.Range(1, 101) <= 传奇概率)
        {
            概率集合["传奇概率"].Add(0);
        }
        else if (Random.Range(1, 101) <= 史诗概率 / (1 - (传奇概率 / 100)))
        {
            概率集合["史诗概率"].Add(0);
        }
        else if (Random.Range(1, 101) <= (((稀有概率) / 1) / ((1 - 史诗概率 / (1 - (传奇概率 / 100)) / 100) * (1 - (传奇概率 / 100)))))
        {
            概率集合["稀有概率"].Add(0);
        }
        else
        {
            概率集合["通常概率"].Add(0);
        }
    }
}
