/*
 * Moves the shared main camera to a target transform's position and rotation with a one-second,
 * sine-eased iTween. The camera is cached in Start, so a call made before then, or with a null
 * target, does nothing.
 */
using UnityEngine;

public class CameraControllerBridge : MonoBehaviour
{
    private Camera targetCamera;

    private void Start()
    {
        targetCamera = SyrotiaCamera.mainCamera;
    }

    public void AnimateToTransform(Transform targetTransform)
    {
        if(targetCamera == null || targetTransform == null)
        {
            return;
        }

        // Running tweens are stopped first so an earlier move does not fight this one.
        iTween.Stop(targetCamera.gameObject);
        targetCamera.gameObject.MoveTo(targetTransform.position)
            .Time(1f)
            .EaseType(iTween.EaseType.easeInOutSine)
            .Execute();

        targetCamera.gameObject.RotateTo(targetTransform.rotation.eulerAngles)
            .Time(1f)
            .EaseType(iTween.EaseType.easeInOutSine)
            .Execute();
    }
}
