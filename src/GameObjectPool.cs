using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: objects are kept by key; a collected (inactive) one is handed out again before a new
/// copy of the prefab is made.
/// </summary>
public class GameObjectPool : MonoSingleton<GameObjectPool>
{
    private Dictionary<string, List<GameObject>> cache = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Places and activates an object of that key; the data goes to its SkillDeployer, then every
    /// IResetable on it is reset.
    /// </summary>
    public GameObject CreateObject(string key, GameObject prefab, Vector3 pos, Quaternion rot, Skill.SkillData data = null)
    {
        if (!cache.ContainsKey(key))
        {
            cache.Add(key, new List<GameObject>());
        }
        cache[key].RemoveAll(o => o == null);
        GameObject go = cache[key].Find(o => !o.activeSelf);
        if (go == null)
        {
            go = Instantiate(prefab);
            cache[key].Add(go);
        }
        go.transform.position = pos;
        go.transform.rotation = rot;
        if (data != null)
        {
            go.GetComponent<Skill.SkillDeployer>().SkillData = data;
        }
        go.SetActive(true);
        foreach (IResetable resetable in go.GetComponents<IResetable>())
        {
            resetable.OnReset();
        }
        return go;
    }

    /// <summary>
    /// 回收: the object is deactivated, after the delay when one is given.
    /// </summary>
    public void CollectObject(GameObject go, float delay = 0)
    {
        if (delay <= 0)
        {
            go.SetActive(false);
        }
        else
        {
            StartCoroutine(CollectDelay(go, delay));
        }
    }

    private IEnumerator CollectDelay(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// 清空: every object of every key is collected at once.
    /// </summary>
    public void ClearAll()
    {
        StopAllCoroutines();
        foreach (List<GameObject> list in cache.Values)
        {
            foreach (GameObject go in list)
            {
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
    }
}
