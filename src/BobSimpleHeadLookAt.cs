/*
 * Turns a head bone toward a point in LateUpdate, after the Animator has posed it for the frame.
 * The point comes from TrackTarget each frame when one is set, or otherwise from the last
 * SetLookAtPoint call. The blend toward the look rotation eases toward TargetWeight at
 * weightFadeSpeed per second.
 */
using UnityEngine;

public class BobSimpleHeadLookAt : MonoBehaviour
{
	[SerializeField]
	private Transform headBone;

	private Transform trackTarget;

	private float weight;

	private float targetWeight;

	private float weightFadeSpeed = 1f;

	private Vector3 lookAtPoint = Vector3.zero;

	public Transform TrackTarget
	{
		get
		{
			return trackTarget;
		}
		set
		{
			trackTarget = value;
			if (trackTarget != null)
			{
				SetLookAtPoint(trackTarget.position);
			}
		}
	}

	public float TargetWeight
	{
		get
		{
			return targetWeight;
		}
		set
		{
			targetWeight = value;
			targetWeight = Mathf.Clamp01(targetWeight);
		}
	}

	public float WeightFadeSpeed
	{
		get
		{
			return weightFadeSpeed;
		}
		set
		{
			weightFadeSpeed = value;
		}
	}

	private void Start()
	{
		// Both values start at 0, so the head keeps its animated pose until a target weight is
		// set.
		targetWeight = weight;
	}

	private void LateUpdate()
	{
		if (TrackTarget != null)
		{
			SetLookAtPoint(TrackTarget.position);
		}
		weight = Mathf.MoveTowards(weight, targetWeight, weightFadeSpeed * Time.deltaTime);
		Quaternion rotation = headBone.rotation;
		// LookRotation aims the bone's forward (+Z) axis at the point, with world up as the roll
		// reference.
		Quaternion b = Quaternion.LookRotation((lookAtPoint - headBone.position).normalized, Vector3.up);
		((Component)headBone).transform.rotation = Quaternion.Lerp(rotation, b, weight);
	}

	public void FadeWeightTo(float targetWeight, float fadeDuration)
	{
		TargetWeight = targetWeight;
		// For example, a fadeDuration of 0.5 gives a speed of 2, so a full 0→1 fade takes 0.5 s. A
		// duration of 0 gives an infinite speed, so the weight jumps to its target in one frame.
		WeightFadeSpeed = 1f / fadeDuration;
	}

	public void SetLookAtPoint(Vector3 position)
	{
		lookAtPoint = position;
	}
}
