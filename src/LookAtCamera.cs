using UnityEngine;

/// <summary>
/// Forces the object to look at a (possibly changing)
/// target during the Update phase.
/// </summary>
public class LookAtCamera : MonoBehaviour
{
	[SerializeField]
	private Camera targetCamera;

	private void Start()
	{
		// A camera assigned in the inspector takes precedence. Otherwise the main camera is used
		// once, at Start.
		if((targetCamera == null))
			targetCamera = SyrotiaCamera.mainCamera;
	}

	private void Update()
	{
		// The object's forward axis points at the camera's position, not along the camera's view
		// direction.
		if (targetCamera != null)
			transform.LookAt(targetCamera.transform.position);
	}

	public void SetTargetCamera(Camera camera)
	{
		targetCamera = camera;
	}
}
