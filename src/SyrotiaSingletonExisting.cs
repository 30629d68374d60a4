using UnityEngine;

/// <summary>
/// Singleton for a component that is already placed in a loaded scene. The instance is looked up
/// on first use and again whenever the cached one has been destroyed.
/// </summary>
public class SyrotiaSingletonExisting<T> : MonoBehaviour where T : MonoBehaviour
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
					Debug.LogError("[SyrotiaSingletonExisting] No " + typeof(T).Name + " found in the loaded scenes.");
					return null;
				}

				instance = found;

				// Subclasses that also initialize from Awake guard against this second call.
				SyrotiaSingletonExisting<T> singleton = found as SyrotiaSingletonExisting<T>;
				if (singleton != null)
				{
					singleton.InitializeSingleton();
				}
			}

			return instance;
		}
	}

	/// <summary>
	/// Registers this component as the instance when none is cached yet.
	/// </summary>
	public virtual void InitializeSingleton()
	{
		if (instance == null)
		{
			instance = this as T;
		}
	}
}
