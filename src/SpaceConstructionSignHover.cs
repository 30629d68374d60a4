/*
 * Bobs the object on its local Y axis by up to hoverRange. Each frame overwrites the whole local
 * position, so any local X or Z offset is reset to zero.
 */
using UnityEngine;

public class SpaceConstructionSignHover : MonoBehaviour
{
    public float hoverRange = 0.25f;
    public float hoverSpeedMultiplier = 2f;
    
    private Transform target;

    void Start()
    {
        target = transform; //cache it;
    }

    void Update()
    {
        target.localPosition = Vector3.up * Mathf.Sin(Time.time * hoverSpeedMultiplier) * hoverRange;
    }
}
