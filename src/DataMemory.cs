/*
 * Gives the monster count for a level through a static lookup: levels 0 to 6 each map to their own
 * constant, and any other level yields 0.
 */
using UnityEngine;
public class DataMemory : ObjectSingleton<DataMemory>
{
    //每一层里出现的怪的数量
    private const int MonsterCountInLevel0 = 5;
    private const int MonsterCountInLevel1 = 5;
    private const int MonsterCountInLevel2 = 5;
    private const int MonsterCountInLevel3 = 5;
    private const int MonsterCountInLevel4 = 5;
    private const int MonsterCountInLevel5 = 5;
    private const int MonsterCountInLevel6 = 5;

    public static int GetCurrentLevelMonsterCount(int level)
    {
        // Each case returns its level's constant, currently 5 for all seven, so level 3 gives 5
        // while -1 or 7 falls to the default of 0.
        switch (level)
        {
            case 0:
                return MonsterCountInLevel0;
            case 1:
                return MonsterCountInLevel1;
            case 2:
                return MonsterCountInLevel2;
            case 3:
                return MonsterCountInLevel3;
            case 4:
                return MonsterCountInLevel4;
            case 5:
                return MonsterCountInLevel5;
            case 6:
                return MonsterCountInLevel6;
            default:
                return 0;
        }
    }
}
