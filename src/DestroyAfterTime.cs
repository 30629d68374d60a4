/*
 * Destroys its own GameObject time seconds after Start runs.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
	public float time = 3;

	private void Start ()
	{
		Destroy (gameObject, time);
	}
}
