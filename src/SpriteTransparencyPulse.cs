/*
 * Makes a sprite's transparency pulse by driving its alpha between minValue and maxValue from a
 * sine wave over time.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteTransparencyPulse : MonoBehaviour
{
	[Range(0f, 1f)]
	public float minValue = 0.5f;
	[Range(0f, 1f)]
	public float maxValue = 1f;
	public float pulseSpeed = 5f;

	private SpriteRenderer spriteRenderer;

	void Start()
	{
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		if (spriteRenderer == null)
		{
			Debug.LogError($"[{this}] No Sprite Renderer!");
			enabled = false;
		}
	}

	void Update()
	{
		// The sine of time × pulseSpeed repeats every 2π/pulseSpeed seconds, which is about 1.26 s
		// at the default speed of 5.
		var newAlpha = FloatExtensions.Remap(Mathf.Sin(Time.time * pulseSpeed), -1f, 1f, minValue, maxValue);
		spriteRenderer.color = spriteRenderer.color.aSet(newAlpha);	
	}
}
