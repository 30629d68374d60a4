/*
 * After each random wait drawn from randomTimeInterval, replaces the sibling Text with a value
 * from randomValueRange in fixed-point format.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class RandomNumberText : MonoBehaviour
{
	private Text text;

	private float waitTime;

	public DataRange randomTimeInterval = new DataRange(0.5f, 1f);

	public DataRange randomValueRange = new DataRange(100f, 999f);

	private void Start()
	{
		text = GetComponent<Text>();
	}

	private void Update()
	{
		// waitTime starts at zero, so the first Update shows a number at once.
		if (!(waitTime <= 0f))
		{
			waitTime -= Time.deltaTime;
			return;
		}
		waitTime = randomTimeInterval.Random();
		text.text = randomValueRange.Random().ToString("F");
	}
}
