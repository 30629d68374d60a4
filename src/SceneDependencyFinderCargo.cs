/*
 * Registers five serialized scene components with DependencyInjection, each keyed by its declared
 * field type, when ResolveAllDependencies calls GatherReferences.
 */
using UnityEngine;

public class SceneDependencyFinderCargo : SceneDependencyFinder
{
	[SerializeField]
	private ParticleCreator particleCreator;

	[SerializeField]
	private CameraRailMover cameraRailMover;

	[SerializeField]
	private SelectionManager selectionManager;

	[SerializeField]
	private ContainerVisualizer containerVisualizer;

	[SerializeField]
	private ContainerDispenser containerDispenser;

	/// <summary>
	/// A null field is logged as an error and skipped. A type that is already bound is overwritten
	/// with a warning.
	/// </summary>
	public override void GatherReferences()
	{
		DependencyInjection.BindReference(particleCreator);
		DependencyInjection.BindReference(cameraRailMover);
		DependencyInjection.BindReference(selectionManager);
		DependencyInjection.BindReference(containerVisualizer);
		DependencyInjection.BindReference(containerDispenser);
	}
}
