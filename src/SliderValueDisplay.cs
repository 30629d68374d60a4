/*
 * Mirrors the assigned slider's value into the Text, subscribing in Awake and unsubscribing in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SliderValueDisplay : MonoBehaviour
{
	public Slider slider;

    [SerializeField]
	private Text display;

	private void Awake()
	{
		// Without both references nothing is subscribed; the text only changes on value changes,
		// not with the initial value.
		if (slider != null && display != null)
		{
			slider.onValueChanged.AddListener(OnValueChanged);
		}
	}

	private void OnValueChanged(float value)
	{
		display.text = value.ToString();
	}

	private void OnDestroy()
	{
		if (slider != null)
		{
			slider.onValueChanged.RemoveListener(OnValueChanged);
		}
	}
}
