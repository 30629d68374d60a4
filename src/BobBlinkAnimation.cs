/*
 * Plays a blink on the "Blink" blend shape at random intervals drawn from blinkInterval. While a
 * blink runs, Update samples blinkCurve over normalized time and returns early. The interval is
 * measured from when the previous blink started, so it includes the blink's own duration.
 */
using UnityEngine;

public class BobBlinkAnimation : MonoBehaviour
{
	public DataRange blinkInterval = new DataRange(0.7f, 1.3f);

	public AnimationCurve blinkCurve;

	public float blinkDuration = 0.25f;

	[SerializeField]
	private SkinnedMeshRenderer bobHeadRenderer;

	private int blinkIndex = -1;

	private float currentWait;

	private float lastBlink;

	private bool blinking;

	private float blinkTimer;

	private void Start()
	{
		currentWait = blinkInterval.Random();
		blinkIndex = bobHeadRenderer.sharedMesh.GetBlendShapeIndex("Blink");
	}

	private void Update()
	{
		if (blinking)
		{
			blinkTimer += Time.deltaTime;
			// A curve output of 0–1 maps to a blend shape weight of 0–100.
			bobHeadRenderer.SetBlendShapeWeight(blinkIndex, blinkCurve.Evaluate(blinkTimer / blinkDuration) * 100f);
			if (blinkTimer >= blinkDuration)
			{
				blinking = false;
			}
			else
			{
				return;
			}
		}
		if (!(Time.time - lastBlink < currentWait))
		{
			lastBlink = Time.time;
			currentWait = blinkInterval.Random();
			blinking = true;
			blinkTimer = 0f;
		}
	}
}
