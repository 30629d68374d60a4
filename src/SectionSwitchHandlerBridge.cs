/*
 * On entry, puts the main camera at this section's camera root and shows the progression UI,
 * rebuilding its buttons; leaving hides that UI again.
 */
using UnityEngine;

public class SectionSwitchHandlerBridge : SectionSwitchHandler
{
    [SerializeField] private Transform cameraRoot;
    [SerializeField] private ProgressionUI progressionUI;

	public override void OnInitialize ()
    {
        
    }

    public override void OnSectionEnter()
    {
        Camera camera = SyrotiaCamera.mainCamera;
        camera.transform.parent = cameraRoot;
        // Zeroing the local position and rotation places the camera exactly on cameraRoot's pose.
        camera.transform.localPosition = Vector3.zero;
        camera.transform.localRotation = Quaternion.identity;

        progressionUI.gameObject.SetActive(true);
        progressionUI.RebuildButtons();
    }

    public override void OnSectionLeave()
    {
        progressionUI.gameObject.SetActive(false);
    }
}
