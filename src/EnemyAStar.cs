/*
 * Keeps a path from this enemy to the object tagged Player, recomputed through the A* Pathfinding
 * Seeker every half second. Start schedules UpdataPath, which asks for a new path only after the
 * previous search has finished, and OnPathComplete receives the result.
 */
using Pathfinding;
using UnityEngine;

public class EnemyAStar : MonoBehaviour
{

    private Rigidbody2D rigidBody;

    private Transform footPoint;//位于脚底

    private GameObject targetObject;//目标物体
    private Path path;//路径

    private int currentWaypoint;//当前用于朝右移动的坐标数目
    private bool reachedEndOfPath;//到达路径结尾
    private Seeker seeker;

    public float nextWaypointDistance = 3;//下一个用于移动的坐标点的距离
    private void Start()
    {
        //GetComponent API 是返回物体上存在指定类型组件中的第一个，所以返回结果是确定的。
        seeker = GetComponent<Seeker>();
        // InvokeRepeating finds the method by its name string, so renaming UpdataPath stops the
        // repeats without a compile error; the first call runs right away.
        InvokeRepeating("UpdataPath", 0, .5f); 
    }
    //敌人AI初始化
    public void InitEnemyAStar () {
        
	}
   private void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;//当前用于朝右移动的坐标数目,用于更新
        }
        footPoint = transform.Find("FootPoint");
        
        targetObject = GameObject.FindGameObjectWithTag("Player");
        /// 获得敌人刚体
        rigidBody = GetComponent<Rigidbody2D>();
    }
    /// <summary>
    /// 每隔0.5秒调用一次
    /// </summary>
    private void UpdataPath()
    {
        if (seeker.IsDone())
        {
            seeker.StartPath(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position, OnPathComplete);
        }
    }

	// Update is called once per frame
	void Update () {
		
	}
}
