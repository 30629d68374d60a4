/*
 * Points particle creation at a specific renderer; returns its material instance, or null if none
 * is assigned.
 */
using UnityEngine;

public class ParticleVisualizerMeshHelper : MonoBehaviour
{
    [SerializeField]
	MeshRenderer targetMeshRenderer = null;

    public Material GetTargetMaterialInstance()
    {
        if(targetMeshRenderer != null)
        {
            return targetMeshRenderer.material;
        }

        return null;
    }
}
