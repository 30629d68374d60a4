using UnityEngine;

/// <summary>
/// Singleton created by code on first use: an existing instance is reused, otherwise a new
/// GameObject carrying T is made and kept across scene loads.
/// </summary>
public class SyrotiaSingletonRuntime<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T use
	{
		get
		{
			if (instance == null)
			{
				T found = Object.FindObjectOfType<T>();
				if (found == null)
				{
					found = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(found.gameObject);
				}

				instance = found;

				SyrotiaSingletonRuntime<T> singleton = found as SyrotiaSingletonRuntime<T>;
				if (singleton != null)
				{
					singleton.InitializeSingleton();
				}
			}

			return instance;
		}
	}

	/// <summary>
	/// Runs once per instance, when use first hands it out.
	/// </summary>
	public virtual void InitializeSingleton()
	{
		if (instance == null)
		{
			instance = this as T;
		}
	}
}
