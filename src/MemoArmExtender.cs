/*
 * Each frame, stretches this transform along local Y so its length reaches trackedTransform.
 * baseLength is the world distance that scale 1 covers; for example, 0.1 apart with a baseLength
 * of 0.02 gives a Y scale of 5.
 */
using UnityEngine;

public class MemoArmExtender : MonoBehaviour
{
	[SerializeField]
	private Transform trackedTransform;

	public float baseLength = 0.02f;

	private Transform ownTransform;

	private void Start()
	{
		ownTransform = ((Component)this).transform;
		if (trackedTransform == null)
		{
			((Behaviour)this).enabled = false;
		}
	}

	private void Update()
	{
		ownTransform.localScale = new Vector3(1f, Vector3.Distance(ownTransform.position, trackedTransform.position) / baseLength, 1f);
	}
}
