/*
 * On each enable, it waits, then pulls bats from the object pool until summonNum are tracked,
 * wiring each bat to this manager and transform. DestroySummoned untracks a bat, but refilling
 * happens only while the current coroutine is still looping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 召唤蝙蝠 : MonoBehaviour
{
    List<GameObject> 蝙蝠列表 = new List<GameObject>();
    private WaitForSeconds 检测间隔;
    private float 检测间隔时间 = 5;
    private WaitForSeconds 召唤间隔;
    private float 召唤间隔时间 = 0.5f;

    [SerializeField] private int summonNum = 3;
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        检测间隔 = new WaitForSeconds(检测间隔时间);
        召唤间隔 = new WaitForSeconds(召唤间隔时间);
        StartCoroutine(BeSummon());
    }

    IEnumerator BeSummon()
    {
        yield return 检测间隔;
        // With summonNum 3, three bats appear, 0.5 s apart, after a 5 s delay.
        while (蝙蝠列表.Count < summonNum)
        {
            // The offset is random within a 2 by 2 square around the summoner.
            Vector3 ran = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
            蝙蝠列表.Add(MonoSingleton<GameObjectPool>.instance.CreateObject("召唤_小蝙蝠", ResourceManager.Load<GameObject>("召唤_小蝙蝠"),
                transform.position + ran, transform.rotation));
            蝙蝠列表[蝙蝠列表.Count - 1].GetComponent<召唤之蝙蝠>().InitThis(this, transform);
            yield return 召唤间隔;
        }
    }

    private void OnDisable()
    {
        
    }

    public void DestroySummoned(GameObject go)
    {
        // Untracking lowers the count that BeSummon's loop checks.
        蝙蝠列表.Remove(go);
        Destroy(go);
    }
}
