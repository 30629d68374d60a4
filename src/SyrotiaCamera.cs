using UnityEngine;

public static class SyrotiaCamera
{
	/// <summary>
	/// The current main camera (tagged MainCamera). Looked up on every read, since the camera is
	/// replaced when the game starts.
	/// </summary>
	public static Camera mainCamera
	{
		get
		{
			return Camera.main;
		}
	}
}
