/*
 * Runs a ship's power-up and take-off. DoPowerUpEffect starts a routine that plays the assigned
 * audio, opens the shutters one by one with clang sounds and starts the boosters. When the audio
 * stops, it hides the graphics and shows the warp effect. HasTakenOff is cleared when the routine
 * starts and set at take-off, so callers can poll it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpaceShipDisappear : MonoBehaviour
{
	[SerializeField]
	AudioClip warpSound;

	[SerializeField]
	AudioSource audioSource;

	[SerializeField]
	AudioClip powerUpClang;

	[SerializeField]
	Animator shipAnimator;

	[SerializeField]
	GameObject[] shutters;

	[SerializeField]
	GameObject graphicsRoot;

	[SerializeField]
	GameObject warpEffect;

	[SerializeField]
	ParticleSystem[] boosters;

	public bool HasTakenOff { get; private set; }

	void Start()
	{
		warpEffect.gameObject.SetActive(false);
	}

	public void DoPowerUpEffect()
	{
		StartCoroutine(PowerUpRoutine());
	}

	public void DoTakeOffEffect()
	{
		HasTakenOff = true;
		audioSource.clip = warpSound;
		audioSource.loop = false;
		audioSource.Play();

		graphicsRoot.SetActive(false);
		warpEffect.gameObject.SetActive(true);
	}

	IEnumerator PowerUpRoutine()
	{
		HasTakenOff = false;
		audioSource.Play();

		yield return new WaitForSeconds(3f);

		StartCoroutine(ShutterOpenRoutine());

		shipAnimator.SetBool("airborne", true);

		float time = 0f;
		bool startedBoosters = false;

		// The length of the audioSource clip sets the take-off time. If the source loops or never
		// stops playing, take-off never happens.
		while(audioSource.isPlaying)
		{
			time += Time.deltaTime;
			// time counts from after the 3 s wait, so the boosters start about 10 s after the
			// power-up begins.
			if (startedBoosters == false && time >= 7f)
			{
				startedBoosters = true;
				StartBoosters();
			}

			yield return null;
		}

		yield return new WaitForSeconds(.05f);

		DoTakeOffEffect();
	}

	IEnumerator ShutterOpenRoutine()
	{
		yield return new WaitForSeconds(2.5f);
		var handle = SyrotiaAudio.GetAudioSourceHandle(AudioMixerGroupType.Effects);
		var clangSource = handle.GetSource();
		clangSource.spatialBlend = 1f;
		clangSource.clip = powerUpClang;
		clangSource.minDistance = 30f;
		handle.Claim();

		// Each shutter closes 1.1 to 1.5 s after the one before, with its own random pitch and at
		// its own position.
		foreach (GameObject shutter in shutters)
		{
			yield return new WaitForSeconds(Random.Range(1.1f, 1.5f));
			shutter.SetActive(false);

			clangSource.pitch = Random.Range(0.8f, 1.2f);
			clangSource.transform.position = shutter.transform.position;
			clangSource.Play();
		}
	}

	void StartBoosters()
	{
		foreach(ParticleSystem ps in boosters)
		{
			ps.gameObject.SetActive(true);
		}
	}
}
