/*
 * Links a spawned particle object to the ParticleData it was built from.
 */
using UnityEngine;

public class ParticleVisualizer : MonoBehaviour
{
    public ParticleData particleData = null;
}
