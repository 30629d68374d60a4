/*
 * Binds its ContainerVisualizer for injection, overwriting any earlier binding of that type.
 */
using UnityEngine;

public class SceneDependencyFinderCrane : SceneDependencyFinder
{
	[SerializeField]
	private ContainerVisualizer visualizer;

	public override void GatherReferences()
	{
		DependencyInjection.BindReference(visualizer);
	}
}
