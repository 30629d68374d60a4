/*
 * Binds the scene's GameStateManager so injected methods can receive it as a parameter.
 */
using UnityEngine;

public class SceneDependencyFinderMain : SceneDependencyFinder
{
	[SerializeField]
	GameStateManager stateManager;

	public override void GatherReferences()
	{
		DependencyInjection.BindReference(stateManager);
	}
}
