using UnityEngine;

public static class ComponentExtensions
{
	/// <summary>
	/// Clones the component's GameObject under the same parent and returns the clone's component.
	/// Used to fill lists from a hidden template.
	/// </summary>
	public static T InstantiateUnderSameParent<T>(this T original) where T : Component
	{
		return Object.Instantiate(original, original.transform.parent);
	}
}
