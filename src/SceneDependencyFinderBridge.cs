/*
 * Binds this scene's camera controller, progression UI and cutscene manager under their field
 * types, so later injection passes them to parameters of those types.
 */
using UnityEngine;

public class SceneDependencyFinderBridge : SceneDependencyFinder
{
	[SerializeField]
	private CameraControllerBridge bridgeCamController;

	[SerializeField]
	private ProgressionUI progressionUI;

	[SerializeField]
	private BridgeCutsceneManager bridgeIntroCutscene;

	public override void GatherReferences()
	{
		DependencyInjection.BindReference(bridgeCamController);
		DependencyInjection.BindReference(progressionUI);
		DependencyInjection.BindReference(bridgeIntroCutscene);
	}
}
