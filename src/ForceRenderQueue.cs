/*
 * Sets the render queue of this object's own material instance to value once at Start. Reading
 * Renderer.material creates that instance, so the shared material is left unchanged.
 */
using UnityEngine;

public class ForceRenderQueue : MonoBehaviour
{
	public int value = 1000;

	private void Start()
	{
		Renderer component = GetComponent<Renderer>();
		if (component != null && component.material != null)
		{
			component.material.renderQueue = value;
		}
	}
}
