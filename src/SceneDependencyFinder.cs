/*
 * Base for scene components that DependencyInjection.ResolveAllDependencies calls to bind
 * references before injecting.
 */
using UnityEngine;

public abstract class SceneDependencyFinder : MonoBehaviour
{
	public abstract void GatherReferences();
}
