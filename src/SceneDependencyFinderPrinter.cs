/*
 * Binds the serialized Omnifacturer reference into DependencyInjection when GatherReferences runs.
 */
using UnityEngine;

public class SceneDependencyFinderPrinter : SceneDependencyFinder
{
    [SerializeField]
    private Omnifacturer omnifacturer;

    public override void GatherReferences()
    {
        DependencyInjection.BindReference<Omnifacturer>(omnifacturer);
    }
}
