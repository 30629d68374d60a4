/*
 * Each frame, turns this object's forward axis toward target, if one is set.
 */
using UnityEngine;

public class FaceTransform : MonoBehaviour
{
	[SerializeField]
	private Transform target;

	private void Update()
	{
		if (target != null)
		{
			((Component)this).transform.LookAt(target);
		}
	}
}
