using UnityEngine;

/// <summary>
/// Component and child lookups, optionally filtered by the name of the GameObject that carries
/// the component.
/// </summary>
public static class ComponentFindExtensions
{
	public static T FindComponent<T>(this GameObject gameObject) where T : Component
	{
		return gameObject.GetComponent<T>();
	}

	/// <summary>
	/// The first T on the object or its children whose GameObject has the given name; an empty
	/// name matches any. Inactive children are searched only when searchDisabled is set.
	/// </summary>
	public static T FindComponentInChildren<T>(this GameObject gameObject, bool searchDisabled = false, string name = "") where T : Component
	{
		T[] components = gameObject.GetComponentsInChildren<T>(searchDisabled);
		return FirstWithName(components, name);
	}

	public static T[] FindComponentsInChildren<T>(this GameObject gameObject) where T : Component
	{
		return gameObject.GetComponentsInChildren<T>();
	}

	/// <summary>
	/// The first T on the object or its parents whose GameObject has the given name; an empty
	/// name matches any.
	/// </summary>
	public static T FindComponentInParent<T>(this GameObject gameObject, bool searchDisabled, string name) where T : Component
	{
		T[] components = gameObject.GetComponentsInParent<T>(searchDisabled);
		return FirstWithName(components, name);
	}

	/// <summary>
	/// Depth-first search through all descendants for a child with the given name.
	/// </summary>
	public static Transform FindChildRecursively(this Transform transform, string name)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.name == name)
			{
				return child;
			}

			Transform found = child.FindChildRecursively(name);
			if (found != null)
			{
				return found;
			}
		}

		return null;
	}

	public static Transform FindChildWithNullCheck(this Transform transform, string name)
	{
		Transform child = transform.Find(name);
		if (child == null)
		{
			Debug.LogError("[" + transform.name + "] Could not find child named: " + name);
		}

		return child;
	}

	private static T FirstWithName<T>(T[] components, string name) where T : Component
	{
		if (components == null)
		{
			return null;
		}

		foreach (T component in components)
		{
			if (string.IsNullOrEmpty(name) || component.gameObject.name == name)
			{
				return component;
			}
		}

		return null;
	}
}
