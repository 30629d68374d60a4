/*
 * On entry, moves the main camera under this section's camera root, shows its canvas and plays its
 * audio. Both the canvas and the audio are kept off after initialize and on leave.
 */
using UnityEngine;

public class SectionSwitchHandlerAICore : SectionSwitchHandler
{
    [SerializeField] private Transform cameraRoot;
    [SerializeField] private Canvas canvas;
    [SerializeField] private AudioSource audioSource;

    public override void OnInitialize()
    {
        audioSource.Stop();
        audioSource.enabled = false;
        canvas.gameObject.SetActive(false);
    }

    public override void OnSectionEnter()
    {
        Camera camera = SyrotiaCamera.mainCamera;
        camera.transform.parent = cameraRoot;
        camera.transform.localPosition = Vector3.zero;
        camera.transform.localRotation = Quaternion.identity;

        // Toggling off before on makes the canvas's components run their disable and enable
        // handlers even when it was already active.
        canvas.gameObject.SetActive(false);
        canvas.gameObject.SetActive(true);

        audioSource.enabled = true;
        audioSource.Play();
    }

    public override void OnSectionLeave()
    {
        canvas.gameObject.SetActive(false);
        audioSource.Stop();
        audioSource.enabled = false;
    }
}
