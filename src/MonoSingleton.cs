/*
 * Gives each MonoBehaviour subclass one shared instance. The getter returns the cached one,
 * otherwise finds one in the scene, otherwise creates a GameObject with the component and calls
 * Init; quitting clears the cache.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T m_Instance;
	public static T instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(T)) as T;
				if (m_Instance == null)
				{
					GameObject obj = new GameObject("Singleton of " + typeof(T));
					m_Instance = obj.AddComponent<T>().GetComponent<T>();
					m_Instance.Init();
				}
			}
			return m_Instance;
		}
	}
	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this as T;
		}
	}
	public virtual void Init()
	{

	}

	void OnApplicationQuit()
	{
		m_Instance = null;
	}
}
