/*
 * Moves a camera rig by drag, and also zooms between two child anchors and rotates the rig about
 * its up axis. The rig, which is this transform, is panned on X/Z and clamped to bounds.
 * cameraRoot is placed by lerping between the "NearPoint" and "FarPoint" children by nearFarLerp.
 * Drags raycast the pointer into the scene and shift the rig against the hit point's horizontal
 * movement. Input is ignored while the pointer is over UI or while AnimateTo's coroutine moves the
 * rig. ParentCamera attaches a camera to cameraRoot so the camera follows all of this.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRailMover : MonoBehaviour
{
	/// <summary>
	/// This is the world-space hit point where the current drag grabbed the scene.
	/// </summary>
	private Vector3 dragStartPoint = Vector3.zero;

	/// <summary>
	/// A value of 0 puts cameraRoot at NearPoint and 1 puts it at FarPoint; it starts halfway.
	/// </summary>
	private float nearFarLerp = 0.5f;

	public Bounds bounds;

	public AnimationCurve animateSpeedCurve;

	[SerializeField]
	private Transform cameraRoot;

	private bool cameraDragging;

	private Transform nearPoint;

	private Transform farPoint;

	private Coroutine animateRoutine;

	private void Start()
	{
		nearPoint = ((Component)this).transform.Find("NearPoint");
		farPoint = ((Component)this).transform.Find("FarPoint");
		// This places cameraRoot on the rail before any input arrives, since on mobile zoom only
		// runs on multi-touch frames.
		UpdateCameraZoom();
	}

	private void Update()
	{
		if (!IsAnimating && !EventSystem.current.IsPointerOverGameObject())
		{
			if (InputManager.MobileInput)
			{
				// With at most one touch the frame is handled only as a drag. Zoom and rotation
				// run only on frames with two or more touches.
				if (Input.touchCount <= 1)
				{
					if (InputManager.Down)
					{
						OnDragStart();
					}
					else if (InputManager.Up)
					{
						OnDragEnd();
					}
					if (InputManager.Dragging)
					{
						OnDragContinue();
					}
					return;
				}
				UpdateCameraZoom();
				UpdateRotation();
			}
			else
			{
				if (InputManager.Down)
				{
					OnDragStart();
				}
				else if (InputManager.Up)
				{
					OnDragEnd();
				}
				if (InputManager.Dragging)
				{
					OnDragContinue();
				}
				UpdateCameraZoom();
				UpdateRotation();
			}
		}
	}

	private void UpdateCameraZoom()
	{
		// Positive zoom input moves the camera toward NearPoint. For example, 0.5 minus an axis
		// value of 0.1 gives 0.4.
		nearFarLerp -= InputManager.GetAxis(InputActionID.Zoom);
		nearFarLerp = Mathf.Clamp01(nearFarLerp);
		cameraRoot.position = Vector3.Lerp(nearPoint.position, farPoint.position, nearFarLerp);
		cameraRoot.rotation = Quaternion.Lerp(nearPoint.rotation, farPoint.rotation, nearFarLerp);
	}

	private void UpdateRotation()
	{
		((Component)this).transform.Rotate(Vector3.up, InputManager.GetAxis(InputActionID.CameraRotate) * -5f);
	}

	private bool DoRaycast(out Vector3 hitPoint)
	{
		hitPoint = Vector3.zero;
		// Hits farther than 100 units are ignored, so a drag that starts on empty space does
		// nothing.
		if (Physics.Raycast(SyrotiaCamera.mainCamera.ScreenPointToRay(InputManager.MousePosition), out RaycastHit hitInfo, 100f))
		{
			hitPoint = hitInfo.point;
			return true;
		}
		return false;
	}

	private void OnDragStart()
	{
		if (DoRaycast(out Vector3 hitPoint))
		{
			cameraDragging = true;
			dragStartPoint = hitPoint;
		}
	}

	private void OnDragContinue()
	{
		if (cameraDragging && DoRaycast(out Vector3 hitPoint))
		{
			// dragStartPoint stays fixed, and the rig moves against the offset, so the grabbed
			// spot tends to stay under the pointer. For example, if the grab was at (2,0,3) and
			// the pointer now hits (3,0,3), the rig moves −1 on X.
			Vector3 vector = (hitPoint - dragStartPoint).ySet(0f);
			vector *= -1f;
			ScrollView(vector.x, vector.z);
		}
	}

	private void OnDragEnd()
	{
		cameraDragging = false;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}

	public void ScrollView(float x, float y)
	{
		((Component)this).transform.Translate(new Vector3(x, 0f, y), Space.World);
		((Component)this).transform.position = new Vector3(Mathf.Clamp(((Component)this).transform.position.x, bounds.min.x, bounds.max.x), ((Component)this).transform.position.y, Mathf.Clamp(((Component)this).transform.position.z, bounds.min.z, bounds.max.z));
	}

	/// <summary>
	/// This is true only while a coroutine started by AnimateTo is running, and Update skips all
	/// input during that time.
	/// </summary>
	public bool IsAnimating => (object)animateRoutine != null;

	/// <summary>
	/// Starting a new animation stops the running one, so at most one runs at a time.
	/// </summary>
	public void AnimateTo(Vector3 position, float duration)
	{
		if ((object)animateRoutine != null)
		{
			((MonoBehaviour)this).StopCoroutine(animateRoutine);
		}
		animateRoutine = ((MonoBehaviour)this).StartCoroutine(AnimateRoutine(position, duration));
		// A zero duration has already snapped and ended inside StartCoroutine.
		if (duration <= 0f)
		{
			animateRoutine = null;
		}
	}

	private IEnumerator AnimateRoutine(Vector3 endPosition, float duration)
	{
		Debug.Log("[" + this + "] Began animating camera to: " + endPosition);
		// This branch runs synchronously inside StartCoroutine, before any yield.
		if (duration <= 0f)
		{
			((Component)this).transform.position = endPosition;
			animateRoutine = null;
		}
		else
		{
			Vector3 startPosition = ((Component)this).transform.position;
			float timer = 0f;
			while (timer < duration)
			{
				timer += Time.deltaTime;
				((Component)this).transform.position = Vector3.Lerp(startPosition, endPosition, animateSpeedCurve.Evaluate(timer / duration));
				yield return null;
			}
			((Component)this).transform.position = endPosition;
			animateRoutine = null;
			Debug.Log("[" + this + "] Finished animating camera to: " + endPosition);
		}
	}

	public void ParentCamera(Camera targetCamera)
	{
		// A null camera is ignored. Otherwise the camera takes cameraRoot's pose exactly.
		if (!(targetCamera == null))
		{
			((Component)targetCamera).transform.parent = cameraRoot;
			((Component)targetCamera).transform.localPosition = Vector3.zero;
			((Component)targetCamera).transform.localRotation = Quaternion.identity;
		}
	}
}
