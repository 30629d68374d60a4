// Stand-in for the iTween plug-in's iTweenPath component (the plug-in's API, plain .NET implementation).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named list of path points. Enabled paths register themselves by name so GetPath can find
/// them.
/// </summary>
public class iTweenPath : MonoBehaviour
{
	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	private static readonly List<iTweenPath> livePaths = new List<iTweenPath>();

	private void OnEnable()
	{
		if (!livePaths.Contains(this))
		{
			livePaths.Add(this);
		}
	}

	private void OnDisable()
	{
		livePaths.Remove(this);
	}

	private void OnDestroy()
	{
		livePaths.Remove(this);
	}

	/// <summary>
	/// The nodes of the live path with that name (case-insensitive, as the plug-in), or null with an
	/// error logged when there is none.
	/// </summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path = Find(requestedName);
		if (path == null)
		{
			Debug.LogError("[iTweenPath] No path named '" + requestedName + "'.");
			return null;
		}
		return path.nodes.ToArray();
	}

	private static iTweenPath Find(string requestedName)
	{
		if (requestedName == null)
		{
			return null;
		}
		for (int i = livePaths.Count - 1; i >= 0; i--)
		{
			if (livePaths[i] == null)
			{
				livePaths.RemoveAt(i);
			}
		}
		foreach (iTweenPath path in livePaths)
		{
			if (path.pathName != null && string.Equals(path.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
			{
				return path;
			}
		}
		// A live path whose OnEnable has not run yet is found by a search of the loaded objects.
		foreach (iTweenPath path in FindObjectsOfType<iTweenPath>())
		{
			if (path.pathName != null && string.Equals(path.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
			{
				return path;
			}
		}
		return null;
	}
}
