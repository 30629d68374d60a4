/*
 * Scrolls the renderer's main texture along U while SetRolling(true) is in effect, at rollSpeed
 * texture widths per second; with 0.5 the texture moves one full width every 2 seconds.
 */
using UnityEngine;

public class ConveyorRollEffect : MonoBehaviour
{
    public float rollSpeed = 0.5f;

    private MeshRenderer meshRenderer;

    private bool isRolling;


    private void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }

    private void Update()
    {
        if (isRolling)
        {
            meshRenderer.material.mainTextureOffset -= new Vector2(1, 0) * rollSpeed * Time.deltaTime;
        }
    }

    public void SetRolling(bool rolling)
    {
        isRolling = rolling;
    }
}
