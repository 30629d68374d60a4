/*
 * Scrubs a particle system to timeValue each frame, so lowering timeValue plays it backward.
 */
using UnityEngine;

public class ReverseParticleSystem : MonoBehaviour
{
    private ParticleSystem attachedParticleSystem;

    public float timeValue;

    void Start()
    {
        attachedParticleSystem = GetComponent<ParticleSystem>();

        ParticleSystem[] subSystems = GetComponentsInChildren<ParticleSystem>();
        foreach(var sub in subSystems)
        {
            // A fixed seed on every system in the hierarchy makes each re-simulation produce the
            // same particles.
            sub.randomSeed = 7u;
        }
    }

    void Update()
    {
        attachedParticleSystem.Simulate(timeValue, true, true);
    }
}
