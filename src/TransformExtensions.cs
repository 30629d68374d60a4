using System.Text;
using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// The hierarchy path of the transform, e.g. "Root/Panel/Button".
	/// </summary>
	public static string Path(this Transform transform)
	{
		StringBuilder builder = new StringBuilder(transform.name);
		Transform parent = transform.parent;
		while (parent != null)
		{
			builder.Insert(0, parent.name + "/");
			parent = parent.parent;
		}

		return builder.ToString();
	}
}
