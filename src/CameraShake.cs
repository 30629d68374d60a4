/*
 * Jitters a transform's local position randomly around a stored rest position while shakeDuration
 * is positive. The duration counts down at decreaseFactor per second, and when it runs out the
 * transform snaps back to rest.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public Transform camTransform;

	public float shakeDuration;

	public float shakeAmount = 0.7f;

	public float decreaseFactor = 1f;

	private Vector3 originalPos;

	private void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent<Transform>();
		}
	}

	private void OnEnable()
	{
		ResetReferenceLocalPosition();
	}

	/// <summary>
	/// Call this after moving the camera on purpose, because every Update outside a shake puts it
	/// back at the stored position.
	/// </summary>
	public void ResetReferenceLocalPosition()
	{
		originalPos = camTransform.localPosition;
	}

	private void Update()
	{
		if (shakeDuration > 0f)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
