/*
 * Base for per-section behaviour called on initialize, enter and leave. It adds shared helpers
 * that gather lights under given root objects and switch them all on or off together.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class SectionSwitchHandler : MonoBehaviour
{
    private List<Light> allSceneLights = new List<Light>();

    public abstract void OnInitialize();
    public abstract void OnSectionEnter();
    public abstract void OnSectionLeave();

    public void FindAllSceneLights(GameObject[] rootGameObjects)
    {
        if (rootGameObjects == null)
        {
            return;
        }

        foreach (var rootGameObject in rootGameObjects)
        {
            // Each call appends, so calling it twice with the same roots lists those lights twice.
            allSceneLights.AddRange(rootGameObject.GetComponentsInChildren<Light>());
        }
    }

    public void SetLightsEnabled(bool lightsEnabled)
    {
        foreach (var sceneLight in allSceneLights)
        {
            sceneLight.enabled = lightsEnabled;
        }
    }
}
