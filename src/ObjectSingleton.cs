/*
 * Lazy singleton for ScriptableObject subclasses. The getter returns the cached instance,
 * otherwise one that is already loaded, otherwise a new one from CreateInstance, on which Init is
 * called.
 */
using UnityEngine;

public abstract class ObjectSingleton<T> : ScriptableObject where T : ObjectSingleton<T>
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
					m_Instance = CreateInstance<T>();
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
