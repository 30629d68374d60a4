using UnityEngine;

public static class GameQuitHandler 
{
	/// <summary>
	/// Called one last time before the game has quit.
	/// </summary>
	public static void OnApplicationQuit()
	{
		Debug.Log ("ON GAME QUIT: BEGIN ==================================================");
		// Unscaled time ignores timeScale, so pauses and slow motion don't shorten the logged
		// session.
		Debug.Log (string.Format ("Play session of {0} seconds.", Time.unscaledTime));
		UnityEventsUtil.UnbindOnApplicationQuit (OnApplicationQuit);
		Debug.Log ("ON GAME QUIT: END ==================================================");
	}
}
