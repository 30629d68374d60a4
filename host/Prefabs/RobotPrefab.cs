// The robot (Memo) prefab (stand-in for the prefab file): MemoNode with its parts.
using UnityEngine;

static class RobotPrefab
{
	public static MemoNode Build(Transform parent)
	{
		return null;
	}

	/// <summary>The robot's menu (MemoMenu) in the in-game UI prefab.</summary>
	public static void AddMenu(InGameUI ui)
	{
	}
}
