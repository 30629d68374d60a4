/*
 * Keeps a table of effect prefabs by name and instantiates them on request. InitializeSingleton
 * fills the table from the DefaultEffects collection in Resources, keyed by each prefab's
 * GameObject name. The SpawnEffect overloads look up the name, log an error and return null for an
 * empty or unknown name, and can also place the clone or fetch one of its components.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effectory : SyrotiaSingletonRuntime<Effectory>
{
    private Dictionary<string, GameObject> collection = new Dictionary<string, GameObject>();

    /// <summary>
    /// Names of effects expected in the default collection, for callers of SpawnEffect.
    /// </summary>
    public const string defaultError = "ErrorEffect01";
    public const string defaultEnergyUse = "EnergyUseEffect01";
    public const string defaultResourceChange = "ResourceChangeEffect01";
    public const string defaultResourceWrong = "ResourceWrongEffect01";

    public override void InitializeSingleton()
    {
        base.InitializeSingleton();

        EffectCollection defaultList = Resources.Load<EffectCollection>("EffectCollections/DefaultEffects");
        foreach (GameObject effectGo in defaultList.effectGameObjects)
        {
            if (effectGo == null)
            {
                continue;
            }

            // Dictionary.Add throws on a repeated key, so two prefabs with the same name stop the
            // load; null entries are skipped above.
            collection.Add(effectGo.name, effectGo);
        }
    }

    public GameObject SpawnEffect(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("[" + this + "] Effect name was null or empty!");
            return null;
        }

        if (!collection.ContainsKey(name))
        {
            Debug.LogError("[" + this + "] No effect named: " + name);
            return null;
        }

        return Instantiate(collection[name]);
    }

    public GameObject SpawnEffect(string name, Vector3 position)
    {
        GameObject createdEffect = SpawnEffect(name);
        if (createdEffect != null)
        {
            createdEffect.transform.position = position;
        }

        return createdEffect;
    }

    public T SpawnEffect<T>(string name) where T : Component
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("[" + this + "] Effect name was null or empty!");
            return default(T);
        }

        if (!collection.ContainsKey(name))
        {
            Debug.LogError("[" + this + "] No effect named: " + name);
            return default(T);
        }

        // If the clone has no T component, null is returned but the clone itself stays in the
        // scene.
        GameObject temp = SpawnEffect(name);
        T effect = default(T);
        if (temp != null)
        {
            effect = temp.GetComponent<T>();
        }

        return effect;
    }

    public T SpawnEffect<T>(string name, Vector3 position) where T : Component
    {
        T createdComponent = SpawnEffect<T>(name);
        if (createdComponent != null)
        {
            createdComponent.transform.position = position;
        }

        return createdComponent;
    }
}
