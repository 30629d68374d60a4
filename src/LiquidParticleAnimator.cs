/*
 * Drives the _AnimateTime shader float on a renderer's material from game time.
 */
using UnityEngine;

public class LiquidParticleAnimator : MonoBehaviour
{
    public float animSpeed = 0.5f;

    [SerializeField]
    private MeshRenderer particleRenderer;

    private Material animMaterial;
    private int animatedProperty;

    private void Awake()
    {
        animMaterial = particleRenderer.material;
        animatedProperty = Shader.PropertyToID("_AnimateTime");
    }

    private void Update()
    {
        // The value is absolute, not accumulated: at Time.time 10 with speed 0.5 it is 5, and
        // raising animSpeed makes it jump.
        animMaterial.SetFloat(animatedProperty, Time.time * animSpeed);
    }
}
