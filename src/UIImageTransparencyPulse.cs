/*
 * Pulses the sibling Image's alpha between minValue and maxValue along a sine of time; a missing
 * Image logs an error and disables the component.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UIImageTransparencyPulse : MonoBehaviour
{
    [Range(0f, 1f)]
	public float minValue = 0.5f;

	[Range(0f, 1f)]
	public float maxValue = 1f;

	public float pulseSpeed = 5f;

	private Image image;

	private void Start()
	{
		image = base.gameObject.GetComponent<Image>();
		if (image == null)
		{
			Debug.LogError("[" + this + "] No UI image!");
			base.enabled = false;
		}
	}

	private void Update()
	{
		// With pulseSpeed 5, one full cycle takes about 1.26 s (2π/5).
		float g = Mathf.Sin(Time.time * pulseSpeed).Remap(-1f, 1f, minValue, maxValue);
		image.color = image.color.aSet(g);
	}
}
