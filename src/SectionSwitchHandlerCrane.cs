/*
 * Only moves the main camera to this section's camera root on entry; initialize and leave do
 * nothing.
 */
using UnityEngine;

public class SectionSwitchHandlerCrane : SectionSwitchHandler
{
    [SerializeField] private Transform cameraRoot;

	public override void OnInitialize()
    {
        
    }

    public override void OnSectionEnter()
    {
        Camera camera = SyrotiaCamera.mainCamera;
        camera.transform.parent = cameraRoot;
        // A zeroed local pose places the camera exactly on cameraRoot.
        camera.transform.localPosition = Vector3.zero;
        camera.transform.localRotation = Quaternion.identity;
    }

    public override void OnSectionLeave()
    {

    }
}
