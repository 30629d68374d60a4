/*
 * Animates an Image's fill back and forth at speed per second, reversing direction and fill origin
 * each time it becomes full or empty.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FillLoop : MonoBehaviour
{
	public bool LeftToRight = true;
	public float speed = 0.5f;
	private Image image;
	private int sign = 1;

	private void Start()
	{
		image = GetComponent<Image>();
		image.fillClockwise = LeftToRight;
	}

	private void Update()
	{
		image.fillAmount += speed * sign * Time.deltaTime;
		// Image clamps fillAmount to 0..1, so each bound is reached exactly and the direction then
		// flips.
		if (image.fillAmount >= 1f || image.fillAmount <= 0f)
		{
			LeftToRight = !LeftToRight;
			image.fillOrigin = LeftToRight ? 0 : 1;
			sign *= -1;
		}

	}

}
