// The game camera prefab (stand-in for the prefab file) that the start sequence instantiates.
using UnityEngine;
using UnityStandIn;

static class CameraPrefab
{
	static GameObject prefab;

	public static GameObject Get()
	{
		if (prefab == null)
		{
			prefab = Player.MakeAsset(() =>
			{
				Camera camera = Wire.Make<Camera>("MainCamera");
				camera.tag = "MainCamera";
				return camera.gameObject;
			});
		}
		return prefab;
	}
}
