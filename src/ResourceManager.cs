/*
 * Maps resource names to Resources paths, read once from the ConfigMap config in the static
 * constructor, and loads assets by those names.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : MonoBehaviour {

    private static Dictionary<string, string> dic;

    private static Dictionary<string, string> configMap;

    static ResourceManager()
    {
        dic = new Dictionary<string, string>();
        configMap = new Dictionary<string, string>();
        ConfigurationReader.Reader(ConfigurationReader.GetConfigFile("ConfigMap"), BuildMap);
    }

    /// <summary>
    /// 把配置表数据放入字典
    /// </summary>
    /// <param name="line"></param>
    private static void BuildMap(string line)
    {
        // Each line has the form name=path, so Hero=Prefabs/Hero maps Hero to Prefabs/Hero. A
        // repeated name makes Add throw.
        string[] elements = line.Split('=');
        configMap.Add(elements[0], elements[1]);
    }

    /// <summary>
    /// 通过资源表名加载指定预设
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="prefabName"></param>
    /// <returns></returns>
    public static T Load<T>(string prefabName) where T : Object
    {
        if (configMap.ContainsKey(prefabName))
        {
            return Resources.Load<T>(configMap[prefabName]);
        }
        // A name missing from the map returns null without any load attempt.
        return null;
    }

}
