/*
 * Lazily created plain-class singleton that builds entities from prefabs by name: CreateEntity
 * loads and instantiates the prefab, gets or adds the requested component, and calls InitEntity
 * with the spawn point. Enemies made through CreateEnemy are tracked in enemyList until
 * RemoveEnemy takes them out.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityManager
{
    /// <summary>
    /// Created on first access; this lazy setup has no locking.
    /// </summary>
    private static EntityManager _Instance;
    public static EntityManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new EntityManager();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Contains only enemies made by CreateEnemy; enemies placed any other way are not listed.
    /// </summary>
    public List<Enemy> enemyList = new List<Enemy>();

    /// <summary> 创建一个实体单位 </summary>
    /// <typeparam name="T">model是敌人还是玩家的派生类</typeparam>
    /// <param name="entityName">预制体的名字</param>
    /// <param name="pos">生成的坐标</param>
    /// <returns></returns>
    public T CreateEntity<T>(string entityName, Vector2 pos) where T : Entity
    {
        // GameManager loads the prefab by entityName, and a new copy is made on every call.
        GameObject entity = GameObject.Instantiate(GameManager.Instance.LoadResources<GameObject>(entityName));

        Entity ObjInfo = entity.GetComponent<T>();
        //通过游戏物体的名字进行添加，这个方法在以后好像复用率是比较高的所以可能最后会提出来作为一个独立的方法
        if (ObjInfo == null)
        {
            // A prefab without the component gets one added, so T is always present before
            // InitEntity runs.
            ObjInfo = entity.AddComponent<T>();
        }
        ObjInfo.InitEntity(pos);
        return (T)ObjInfo;
    }
    public Enemy CreateEnemy(string enemyName, Vector2 pos)
    {
        Enemy enemy = CreateEntity<Enemy>(enemyName, pos);
        enemyList.Add(enemy);
        return enemy;
    }

    public void RemoveEnemy(Enemy enemy)
    {
        // An enemy not in the list is ignored, and Remove takes out only the first match.
        if (!enemyList.Contains(enemy))
        {
            return;
        }
        enemyList.Remove(enemy);
    }



    /// <summary>创建玩家（指创建玩家信息（而不是控制操作）的行为）</summary>
    /// <param name="playerName"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Player CreatePlayer(string playerName, Vector2 pos)
    {
        return CreateEntity<Player>(playerName, pos);
    }
}
