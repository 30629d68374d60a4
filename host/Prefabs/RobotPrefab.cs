// The robot (Memo) prefab (stand-in for the prefab file): MemoNode with its parts.
using UnityEngine;

static class RobotPrefab
{
	public static MemoNode Build(Transform parent)
	{
		return null;
	}
}
