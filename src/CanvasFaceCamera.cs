/*
 * Each frame, yaws its object so its forward axis points level and away from a target camera,
 * whose position is taken at this object's height so the object never pitches. With no camera
 * assigned, SyrotiaCamera.mainCamera is used from Start.
 */
using UnityEngine;

public class CanvasFaceCamera : MonoBehaviour
{
    [SerializeField]
    private Camera targetCamera;

    private void Start()
    {
        if (targetCamera == null)
        {
            targetCamera = SyrotiaCamera.mainCamera;
        }
    }

    private void Update()
    {
        if (targetCamera != null)
        {
            base.transform.rotation = Quaternion.LookRotation((base.transform.position - targetCamera.transform.position.ySet(base.transform.position.y)).normalized, Vector3.up);
        }
    }

    public void SetTargetCamera(Camera camera)
    {
        targetCamera = camera;
    }
}
