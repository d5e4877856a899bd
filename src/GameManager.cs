/*
 * A lazily created singleton that loads scenes by name and wraps Resources.Load, returning null
 * when nothing of type T exists at the path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameManager
{
    //设置单例
    private static GameManager _Instance;
    /// <summary>
    /// Created on first access as a plain object, not a scene component.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GameManager();
            }
            return _Instance;
        }
    }
    //加载场景资源
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
    //加载资源
    public T LoadResources<T>(string path) where T : Object
    {
        Object obj = Resources.Load<T>(path);
        if (obj==null)
        {
            return null;
        }
        return (T)obj;
    }
}
