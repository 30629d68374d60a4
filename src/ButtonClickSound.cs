/*
 * Plays a 2D click sound on the Effects mixer group whenever the sibling Button is clicked, using
 * customSound when set and the default button sound otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Button))]
public class ButtonClickSound : MonoBehaviour {

	public AudioClip customSound;

	Button button;
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable avoids duplicate listeners across
	/// re-enables.
	/// </summary>
	void OnEnable () {

		button = GetComponent<Button>();

		if (button != null) {

			button.onClick.AddListener(PlaySound);

		}

	}
	
	void OnDisable() {

		if (button != null) {

			button.onClick.RemoveListener(PlaySound);

		}
		
	}

	void PlaySound() {

		if (customSound != null) {

			SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, customSound);

		} else {

			SyrotiaAudio.PlayOneShot2D(AudioMixerGroupType.Effects, DefaultAssetList.use.buttonSound1);

		}

	}

}
