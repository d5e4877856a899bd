/*
 * Rolls item rarity for drops. Percent weights for uncommon, epic and legend start at 25, 10 and 5
 * and gain bonuses from the enemy tag and level. Optional buff values are added on top while a
 * buff is active. GetProbability resets the weights on each call, so bonuses do not carry over
 * between drops.
 */
using System;
using UnityEngine;

/// <summary>
/// 各种概率
/// </summary>
public static class GameProbabilityHelper
{
    //通常概率
    private static double 通常概率 = 60;
    //稀有概率
    private static double 稀有概率 = 25;
    //史诗概率
    private static double 史诗概率 = 10;
    //传奇概率
    private static double 传奇概率 = 5;


    /// <summary>
    /// Buff bonus percents, added in every roll while a buff is active.
    /// </summary>
    private static double buff稀有概率 = 0;
    private static double buff史诗概率 = 0;
    private static double buff传奇概率 = 0;

    private static bool isBuff = false;

    public static void SetBuffProbability(int uncommonProbability, int epicProbability, int legendProbability)
    {
        // A second buff is ignored until ResetBuffProbability clears the first one.
        if (!isBuff)
        {
            buff稀有概率 = uncommonProbability;
            buff史诗概率 = epicProbability;
            buff传奇概率 = legendProbability;

            isBuff = true;
        }
    }

    public static void ResetBuffProbability()
    {
        if(isBuff)
        {
            buff稀有概率 = 0;
            buff史诗概率 = 0;
            buff传奇概率 = 0;
            isBuff = false;
        }
    }

    /// <summary>
    /// 设置所有概率
    /// </summary>
    public static void SetProbability(int uncommonProbability,int epicProbability,int legendProbability)
    {
        稀有概率 = uncommonProbability;
        史诗概率 = epicProbability;
        传奇概率 = legendProbability;

        通常概率 = 1 - 稀有概率 - 史诗概率 - 传奇概率;
    }
    /// <summary>
    /// 增加所有概率
    /// </summary>
    public static void AddProbability(int uncommonProbability, int epicProbability, int legendProbability)
    {
        稀有概率 += uncommonProbability;
        史诗概率 += epicProbability;
        传奇概率 += legendProbability;

        通常概率 = 1 - 稀有概率 - 史诗概率 - 传奇概率;
    }
    /// <summary>
    /// 减少所有概率
    /// </summary>
    public static void MinusProbability(int uncommonProbability, int epicProbability, int legendProbability)
    {
        稀有概率 -= uncommonProbability;
        史诗概率 -= epicProbability;
        传奇概率 -= legendProbability;

        通常概率 = 1 - 稀有概率 - 史诗概率 - 传奇概率;
    }

    public static void ResetProbability()
    {
        稀有概率 = 25;
        史诗概率 = 10;
        传奇概率 = 5;

        通常概率 = 1 - 稀有概率 - 史诗概率 - 传奇概率;
    }

    /// <summary>
    /// 掉宝概率修正
    /// </summary>
    private static void EnemyProbability(string tag)
    {
        switch (tag)
        {
            case "Enemy":
                // Enemy gets only the base weights; Elite adds 5/3/1 and Boss adds 10/5/3 to
                // uncommon, epic and legend.
                ResetProbability();
                break;
            case "Elite":
                AddProbability(5, 3, 1);
                break;
            case "Boss":
                AddProbability(10, 5, 3);
                break;
        }
    }

    /// <summary>
    /// 获取物品概率
    /// </summary>
    public static Probability GetProbability(string tag,int lv)
    {
        ResetProbability();

        EnemyProbability(tag);

        // Integer division: each full 10 levels adds 3, 2 and 1. Level 9 adds nothing; level 25
        // adds 6, 4 and 2.
        AddProbability(lv / 10 * 3, lv / 10 * 2, lv / 10);

        // Range(1, 101) gives 1 to 100. Boss at lv 25: legend 5+3+2 = 10, so rolls 1 to 10 win, 10%.
        if (UnityEngine.Random.Range(1, 101) <= (传奇概率+buff传奇概率))
        {
            return Probability.Legend;
        }

        // Each tier makes a fresh roll, and its threshold is divided by the chance of reaching it,
        // so the overall odds match the weight. Boss at lv 25: epic is 10+5+4 = 19, the threshold
        // is 19 / 0.9 ≈ 21.1, and 0.9 × 21.1% ≈ 19%.
        if ((UnityEngine.Random.Range(1, 101) <= (史诗概率+buff史诗概率) / (1 - (传奇概率 + buff传奇概率) / 100)))
        {
            return Probability.Epic;
        }

        // The denominator simplifies to 1 − legend% − epic%. Boss at lv 25: uncommon is 25+10+6 =
        // 41, and 41 / (1 − 0.10 − 0.19) ≈ 57.7, which works out to 41% overall.
        if (UnityEngine.Random.Range(1, 101) <= (((稀有概率 + buff稀有概率) / 1) / ((1 - (史诗概率 + buff史诗概率) / (1 - (传奇概率 + buff传奇概率) / 100) / 100) *
           (1 - (传奇概率 + buff传奇概率) / 100))))
        {
            return Probability.Uncommon;
        }

        // The remainder, 30% for a Boss at lv 25, is Normal.
        return Probability.Normal;
    }
}
