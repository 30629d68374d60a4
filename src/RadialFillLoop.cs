/*
 * Sweeps an Image's radial fill between empty and full, reversing the fill direction at each end.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RadialFillLoop : MonoBehaviour
{
	public bool clockwise = true;
	public float speed = 0.5f;
	private int sign = 1;


	private Image image;

	private void Start()
	{
		image = GetComponent<Image>();
		image.fillClockwise = clockwise;
	}

	private void Update()
	{
		image.fillAmount += speed * sign * Time.deltaTime;

		// fillAmount is clamped to 0..1, so each end is reached exactly. At speed 0.5, one sweep
		// takes two seconds.
		if (image.fillAmount >= 1f || image.fillAmount <= 0f)
		{
			clockwise = !clockwise;
			image.fillClockwise = clockwise;
			sign *= -1;
		}
	}
}
