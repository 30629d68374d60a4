/*
 * Base for loading-screen visuals that are driven by a load progress value.
 */
using UnityEngine;

public abstract class SceneLoadAnimator : MonoBehaviour 
{
	public abstract void UpdateAnimator(float progress);
}
