/*
 * Spawns and clears a level's enemies. Each time the component is enabled, BeSummon waits half a
 * second and collects the children of its "guai" child as spawn spots. It then instantiates a
 * random number of enemies, each at a different random spot, and records them in SummonedMonsters.
 * Disabling the component destroys every recorded enemy. Prefab names come from the level stored
 * under PlayerPrefs "LV". A grid-based path, SpawnEnemies, places enemies through EntityManager on
 * cells of zuobiao valued 0, the value NotWall overwrites with 1 for walls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    private Coroutine summonCoroutine;
    private Coroutine initCoroutine;

    /// <summary>
    /// Side length of the square zuobiao grid; SpawnEnemies draws both x and y from 0..wight-1.
    /// </summary>
    public int wight;
    public int min_enemy_num;//生成地图的属性
    public int max_enemy_num;

    /// <summary>
    /// Occupancy grid read by SpawnEnemies: 0 is free, 1 is a wall marked by NotWall or an enemy
    /// already placed.
    /// </summary>
    int[,] zuobiao;

    Player player;        

    int enemy_num;            // 怪物的个数

    /// <summary>
    /// SpawnEnemies fills one slot per enemy, so the array must hold at least enemy_num entries;
    /// every enemy receives the whole array in InitEnemy.
    /// </summary>
    private Vector2[] enemy_Points; 
    #region 原生波次
    [SerializeField]
    private Transform allEnemySummonPositions;//所有地图上可以召唤的位置

    [SerializeField]
    private List<Transform> enemySummonPositions;

    [SerializeField]
    [Header("召唤怪物数量")]
    private int summonEnemyNum;

    /// <summary>
    /// These wait objects are created once and reused by every coroutine run instead of allocating
    /// a new 0.5 s wait each time.
    /// </summary>
    WaitForSeconds 召唤等待=new WaitForSeconds(0.5f);
    WaitForSeconds 初始化等待=new WaitForSeconds(0.5f);

    private int CurrentLevelMonsterCount;

    private int maxSummonNum;
    /// <summary>
    /// Every instance BeSummon creates, kept so EraseMonsters can destroy them when this component
    /// is disabled.
    /// </summary>
    private List<GameObject> SummonedMonsters=new List<GameObject>();

    #endregion

    #region 初始化
    // Start is called before the first frame update
    void Awake()
    {


    }
    void Start()
    {

    }


    private void OnEnable()
    {
        // Stopping the earlier run first keeps a quick re-enable from running two BeSummon loops
        // that would both add to SummonedMonsters.
        if (summonCoroutine!=null)
        {
            StopCoroutine(summonCoroutine);
        }
        summonCoroutine=StartCoroutine(BeSummon());
    }



    IEnumerator BeSummon()
    {
        yield return 召唤等待;

        allEnemySummonPositions = transform.Find("guai");

        //每次召唤怪物个数随机
        summonEnemyNum = UnityEngine.Random.Range(Mathf.Min(10, allEnemySummonPositions.childCount), allEnemySummonPositions.childCount);

        maxSummonNum = allEnemySummonPositions.childCount;

        // With no spots, summonEnemyNum is already 0 and the coroutine ends before touching the
        // position list.
        if (allEnemySummonPositions.childCount <= 0)
        {
            yield break;
        }
        enemySummonPositions.Clear();
        for (int i = 0; i < maxSummonNum; i++)
        {
            enemySummonPositions.Add(allEnemySummonPositions.GetChild(i));
        }

        for (int i = 0; i < summonEnemyNum; i++)
        {
            // The list loses one entry per iteration, so maxSummonNum - i is its current size and
            // the index always names an unused spot. With 12 spots the first pick is 0..11 and the
            // second 0..10.
            int index = UnityEngine.Random.Range(0, maxSummonNum - i);//对数量进行随机召唤（这行只是选出随机Index）
            GameObject enemy = Instantiate(ResourceManager.Load<GameObject>(RandomEnemy()));//随机读取Enemy预制体

            SummonedMonsters.Add(enemy);
            enemy.transform.position = enemySummonPositions[index].transform.position;

            RearrangementEnemySummonPositions(index);
        }
    }

    IEnumerator InitEnemy()
    {

        yield return 初始化等待;

        if (SummonedMonsters == null || SummonedMonsters.Count <= 0)
        {
            StopCoroutine(initCoroutine);
        }
        Debug.Log("召唤怪物总数" + SummonedMonsters.Count);
        int n = 0;
        // Destroyed objects compare equal to null in Unity, so n counts only surviving monsters
        // and only those get InitEnemy.
        for (int i = 0; i < SummonedMonsters.Count; i++)
        {
            if (SummonedMonsters[i] != null)
            {
                n++;
                SummonedMonsters[i].GetComponent<Enemy>().InitEnemy();
            }
        }
        Debug.Log("初始化怪物数量" + n);
    }
    #endregion

    /// <summary>
    /// Shifts each later entry one place left and drops the last, which removes the given index
    /// while keeping order. [A,B,C,D] with index 1 becomes [A,C,D,D] and then [A,C,D].
    /// </summary>
    private void RearrangementEnemySummonPositions(int nowSummonPosition)
    {
        for (; nowSummonPosition < enemySummonPositions.Count - 1; nowSummonPosition++)
        {
            enemySummonPositions[nowSummonPosition] = enemySummonPositions[nowSummonPosition + 1];
        }
        enemySummonPositions.RemoveAt(enemySummonPositions.Count - 1);
    }
    /// <summary>
    /// 随机从当层中取怪物
    /// </summary>
    /// <returns></returns>
    private string RandomEnemy()
    {
        // 至少1层
        int levelX = PlayerPrefs.GetInt("LV") / 10 + 1 > 0 ? PlayerPrefs.GetInt("LV") / 10 + 1 : 1;

        // LV 25 gives level 3 and LV 9 gives level 1. The monster number runs from 1 to the count
        // DataMemory reports, because the int upper bound is exclusive.
        return $"Enemy-{levelX}-{UnityEngine.Random.Range(1, DataMemory.GetCurrentLevelMonsterCount(levelX) + 1)}";
    }

    private void OnDisable()
    {
        EraseMonsters();
    }

    /// <summary>
    /// 清掉属于当前Level的怪物（存活过程中切换Level）
    /// </summary>
    private void EraseMonsters()
    {
        if (SummonedMonsters == null || SummonedMonsters.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < SummonedMonsters.Count; i++)
        {
            if (SummonedMonsters[i] != null)
            {
                Destroy(SummonedMonsters[i]);
            }
        }
        // Clearing afterwards leaves no stale references for the next BeSummon run to count.
        SummonedMonsters.Clear();
    }



    private void SpawnEnemies()
    {
        // Reseeding from the current millisecond (0..999) resets Unity's shared generator, which
        // every later UnityEngine.Random call also uses.
        UnityEngine.Random.InitState(System.DateTime.Now.Millisecond);
        // An occupied cell makes the iteration repeat through i--, so the loop ends only after
        // enemy_num free cells are found and needs at least that many zeros in zuobiao.
        for (int i = 0; i < enemy_num; i++)
        {
            int x = UnityEngine.Random.Range(0, wight);
            int y = UnityEngine.Random.Range(0, wight);
            //判断是否生成障碍
            if (zuobiao[x, y] == 0)
            {
                // 生成敌人所在的坐标
                enemy_Points[i] = new Vector2(x, y);
                //随机选择一个怪物
                Enemy enemy = EntityManager.Instance.CreateEnemy(RandomEnemy(), enemy_Points[i]);
                // Marking the cell keeps any later enemy off it.
                zuobiao[x, y] = 1;
                enemy.InitEnemy(enemy_Points,player.mRoot);
            }
            else
            {
                //这个坐标的值已经是1了，也就是已经有敌人了，或者有障碍照成不能生成
                i--;
            }
        }
    }
    private string RandomEnemy(int i = 0)
    {
        int j = 0;
        // A level of 20 or more (level / 10 > 1) uses index 0. Below that the index is level / 10,
        // so levels 10..19 give 1.
        if (PlayerPrefs.GetInt("level") / 10 > 1)
        {
             j = 0;
        }
        else
            j= PlayerPrefs.GetInt("level") / 10;

        return "Prefabs/Character/Enemy/Enemy-" + "" + j 
            + "-" + UnityEngine.Random.Range(1, 1);
    }

    /// <summary>
    /// Marks each wall's position in the given grid as 1, truncating to ints, so a wall at (3.7,
    /// 2.2) sets a[3, 2]. It reads the children named "wall (j)" for j from childCount-1 down to 1,
    /// plus the one named "wall".
    /// </summary>
    void NotWall(int[,] a)  //解决阻挡问题
    {
        for (int j = GameObject.Find("Wall").transform.childCount-1; j> 0; j--)
        {
            Vector2 localPosition;
            localPosition = GameObject.Find("Wall").transform.Find("wall ("+j+")").position;
            a[(int)localPosition.x, (int)localPosition.y] = 1;
        }
        Vector2 localPositio = GameObject.Find("Wall").transform.Find("wall").position;
        a[(int)localPositio.x, (int)localPositio.y] = 1;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
