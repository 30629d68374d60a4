/*
 * Plays a three-shot intro cutscene as a chain of coroutines. Start runs shot one, each shot
 * starts the next when it ends, and shot three loads the Intro02 scene. AttachCamera moves the one
 * camera between anchor transforms, and SetShot swaps which shot root is active. Shot one waits on
 * spaceShipDisappear.HasTakenOff and shot two waits on screenWasDismissed, so neither can go on
 * until that event happens. The CameraShake in shaker exists only from shot two until shot three
 * begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroSequence01 : MonoBehaviour
{
	[SerializeField]
	GameObject[] shots;

	[SerializeField]
	Camera targetCamera;

	[SerializeField]
	Transform cameraPosition01;

	[SerializeField]
	Transform cameraPosition02;

	[SerializeField]
	Transform cameraPosition03;

	[SerializeField]
	Transform cameraPosition04;

	[SerializeField]
	AudioSource cricketsSound;

	[SerializeField]
	Transform fuzzyDice;

	[SerializeField]
	Animator bobAnimator;

	[SerializeField]
	Animator leftDoor;

	[SerializeField]
	MeshRenderer overheadLight;

	[SerializeField]
	[ColorUsage(false, true)]
	Color overheadLightColor = new Color(1f, 1f, 1f);

	[SerializeField]
	Light overheadLightSource;

	[SerializeField]
	Transform[] buttonsActivated;

	[SerializeField]
	FaceTransform gearSwitcher;

	[SerializeField]
	SpaceShipDisappear spaceShipDisappear;

	[SerializeField]
	EngineStartUpEffect engineStartupSound;

	[SerializeField]
	GameObject truckCabin;

	[SerializeField]
	Transform bobTruckPosition;

	[SerializeField]
	TruckErrorLight truckErrorLight;

	[SerializeField]
	ParticleSystem trails;

	/// <summary>
	/// Set only by OnPressedScreen. Shot two checks it every frame and cannot go on until it is
	/// true.
	/// </summary>
	bool screenWasDismissed;

	[SerializeField]
	AudioClip screenDismissSound;

	[SerializeField]
	AudioClip spaceShipRevSound;

	[SerializeField]
	AudioSource spaceShipLoopSound;

	[SerializeField]
	Transform shot02TruckPos;

	[SerializeField]
	Animator spaceFlyByAnimator;

	[SerializeField]
	AudioClip spaceshipFlyBySound;

	[SerializeField]
	GameObject spaceConstructionSign01;

	[SerializeField]
	AudioSource crashSound;

	[SerializeField]
	ParticleSystem explosionParticles;

	/// <summary>
	/// Null outside shot two. AttachCamera checks it before resetting the shake's reference
	/// position.
	/// </summary>
	CameraShake shaker;

	private void Start()
	{
        StartCoroutine(CutSceneRoutineShot01());
	}

	IEnumerator CutSceneRoutineShot01()
	{
		SetShot(0);

		truckCabin.gameObject.SetActive(true);
		bobAnimator.gameObject.SetActive(true);
		bobAnimator.Play("Base.EnterTruck");
		bobAnimator.transform.position = bobTruckPosition.position;
		bobAnimator.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        // The cabin is parented under the ship's GraphicsRoot child so it follows the ship, and
        // shot two unparents it again. If no such child exists, Find returns null and the cabin
        // becomes a root object.
        var graphics = spaceShipDisappear.transform.Find("GraphicsRoot");
        truckCabin.transform.parent = graphics;

		cameraPosition02.gameObject.SetActive(false);
		// A speed of Mathf.Epsilon holds the EnterTruck animation near its first frame. It resumes
		// at normal speed once the door has opened.
		bobAnimator.speed = Mathf.Epsilon;

		// Buttons start hidden and are switched back on in random order later in this shot.
		foreach(Transform t in buttonsActivated)
		{
			t.gameObject.SetActive(false);
		}

		AttachCamera(cameraPosition01);
		overheadLightSource.enabled = false;
		overheadLight.material.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.black);

		cricketsSound.FadeVolume(0f, 1f, 2f);
		ScreenFader.FadeInCamera(2f, Color.black);

		yield return new WaitForSeconds(3f);

		leftDoor.SetBool("open", true);

		yield return new WaitForSeconds(1.0f);

		bobAnimator.speed = 1.0f;

		overheadLight.material.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, overheadLightColor);
		overheadLightSource.enabled = true;
		overheadLightSource.FadeIntensity(0f, 1f, 0.2f);

		yield return new WaitForSeconds(2f);

        targetCamera.gameObject.PunchRotation(targetCamera.transform.forward * 3f).Time(4).EaseType(iTween.EaseType.easeInOutSine).IsLocal(false).Execute();
        targetCamera.gameObject.PunchPosition(Vector3.up * 0.05f).Time(4).EaseType(iTween.EaseType.easeInOutSine).IsLocal(false).Execute();
        fuzzyDice.gameObject.PunchRotation(Vector3.one * 40f).Time(7).EaseType(iTween.EaseType.easeInOutSine).IsLocal(false).Execute();

		yield return new WaitForSeconds(3f);

		leftDoor.SetBool("open", false);

		yield return new WaitForSeconds(1.0f);

		overheadLight.material.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.black);
		overheadLightSource.FadeIntensity(1f, 0f, 0.2f);

		yield return new WaitForSeconds(11f);
		overheadLightSource.enabled = false;

        targetCamera.gameObject.ShakePosition(Vector3.one * 0.02f).Time(1.5f).EaseType(iTween.EaseType.easeInOutSine).IsLocal(false).Execute();

        yield return new WaitForSeconds(1.0f);

		// Shuffling a copy leaves the serialized buttonsActivated order as it is.
		var shuffled = new List<Transform>(buttonsActivated);
		shuffled.Shuffle();

		// Buttons appear 0.1 s apart, so eight buttons, for example, take 0.8 s before the
		// following 0.6 s pause.
		foreach(Transform t in shuffled)
		{
			t.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(0.6f);

		gearSwitcher.enabled = true;

		yield return new WaitForSeconds(0.5f);

		AttachCamera(cameraPosition02);
		// cameraPosition02 was deactivated at the start of the shot, so it and its Animator only
		// come alive at this cut.
		cameraPosition02.gameObject.SetActive(true);
		gearSwitcher.enabled = false;

		yield return new WaitForSeconds(1.9f);

		yield return new WaitForSeconds(1f);

		spaceShipDisappear.DoPowerUpEffect();

		yield return new WaitForSeconds(1.0f);
        
        engineStartupSound.GetComponent<AudioSource>().FadeVolume(1, 0, 2);
		cricketsSound.FadeVolume(1, 0, 2);

		// HasTakenOff is cleared when the power-up routine starts and is set at take-off, after
		// the ship's audio stops. This loop waits one frame at a time until then.
		while (!spaceShipDisappear.HasTakenOff)
		{
			yield return null;
		}

		// Disabling the anchor's Animator and unparenting the camera leave it fixed in world space
		// while the truck and Bob are hidden.
		cameraPosition02.GetComponent<Animator>().enabled = false;
		targetCamera.transform.parent = null;

		bobAnimator.gameObject.SetActive(false);
		truckCabin.gameObject.SetActive(false);

		yield return new WaitForSeconds(3.5f);

		// Stops any iTween still running on the camera, such as the earlier shake, before the next
		// shot moves it.
		iTween.Stop(targetCamera.gameObject);
        
        yield return null;

		// Go to next shot.
		StartCoroutine(CutSceneRoutineShot02());
	}

	/// <summary>
	/// Stopping tweens first keeps a running iTween from moving the camera after the cut. SetParent
	/// with false keeps the local values, which are then zeroed so the camera sits exactly on the
	/// anchor.
	/// </summary>
	void AttachCamera(Transform parent)
	{
		iTween.Stop(targetCamera.gameObject);
		targetCamera.transform.SetParent(parent, false);
		targetCamera.transform.localPosition = Vector3.zero;
		targetCamera.transform.localRotation = Quaternion.identity;
		if (shaker != null)
		{
			shaker.ResetReferenceLocalPosition();
		}
	}

	/// <summary>
	/// Deactivates every shot root, then activates the one at index. An index outside shots throws
	/// after all the roots are already off.
	/// </summary>
	void SetShot(int index)
	{
		foreach (GameObject go in shots)
		{
			go.SetActive(false);
		}

		shots[index].SetActive(true);
	}

	IEnumerator CutSceneRoutineShot02()
	{
		truckCabin.transform.position = shot02TruckPos.position;
		bobAnimator.transform.position = bobTruckPosition.position;

		// Instantiating the skybox material gives the scene its own copy, so the exposure change
		// does not edit the shared material asset.
		RenderSettings.skybox = GameObject.Instantiate(RenderSettings.skybox);

		RenderSettings.skybox.SetFloat("_Exposure", 1.5f);
        
        fuzzyDice.gameObject.ShakeRotation(Vector3.one * 2f).Time(1f).EaseType(iTween.EaseType.easeInOutSine).IsLocal(false).Looptype(iTween.LoopType.loop).Execute();

		shaker = targetCamera.gameObject.AddComponent<CameraShake>();
		shaker.shakeDuration = 60f;
		shaker.shakeAmount = 0.002f;

		bobAnimator.gameObject.SetActive(true);
		bobAnimator.Play("Base.Drive");
		bobAnimator.transform.position = bobTruckPosition.position;
		truckCabin.transform.parent = null;
		truckCabin.gameObject.SetActive(true);
		SetShot(1);
		AttachCamera(cameraPosition01);

		yield return null;

		// The pose is zeroed again one frame after attaching, once the newly added CameraShake has
		// run.
		targetCamera.transform.localPosition = Vector3.zero;
		targetCamera.transform.localRotation = Quaternion.identity;

		yield return new WaitForSeconds(3f);

		AttachCamera(cameraPosition03);
		
		yield return new WaitForSeconds(2.5f);
		
		truckErrorLight.SetBlinking(true);

		yield return new WaitForSeconds(4f);

		AttachCamera(cameraPosition01);

		// Shot two halts here until OnPressedScreen is called. If it was already called, this
		// passes at once.
		while (!screenWasDismissed)
		{
			yield return null;
		}

		yield return new WaitForSeconds(1.5f);

		cameraPosition01.GetComponent<Animator>().Play("Base.IntroCameraAcceleration");

		yield return new WaitForSeconds(0.5f);

		// ParticleSystem.main returns a struct whose setters write through to the system, so
		// setting the local changes the trails.
		var trailsMain = trails.main;
		trailsMain.simulationSpeed = 4f;
		shaker.shakeAmount = 0.02f;

		SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, spaceShipRevSound, truckErrorLight.transform.position);
        spaceShipLoopSound.FadePitch(1, 1.5f, .5f);

		yield return new WaitForSeconds(2.5f);

		StartCoroutine(CutSceneRoutineShot03());
    }

    /// <summary>
    /// Ends the wait in shot two, stops the error light blinking and plays a dismiss sound at the
    /// light's position.
    /// </summary>
    public void OnPressedScreen()
	{
		truckErrorLight.SetBlinking(false);
		screenWasDismissed = true;
		SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, screenDismissSound, truckErrorLight.transform.position);
	}

	IEnumerator CutSceneRoutineShot03()
	{
		// Destroy is deferred to the end of the frame, so the field is set to null to make the
		// AttachCamera call below skip the shaker.
		if (shaker != null)
		{
			Destroy(shaker);
			shaker = null;
		}

		// The fly-by animation stays frozen until 3 s into the shot, after its sound has started.
		spaceFlyByAnimator.speed = 0f;

		truckCabin.gameObject.SetActive(false);
		bobAnimator.gameObject.SetActive(false);

		AttachCamera(cameraPosition04);
		SetShot(2);

		yield return new WaitForSeconds(1f);

		SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, spaceshipFlyBySound, spaceConstructionSign01.transform.position);
		yield return new WaitForSeconds(2f);

		spaceFlyByAnimator.speed = 1f;

		var rotate = spaceConstructionSign01.AddComponent<RotateTransform>();
		rotate.space = Space.World;
		rotate.rotationPerSecond = new Vector3(50f, 300f, 50f);

        spaceConstructionSign01.MoveTo(iTweenPath.GetPath("SignWhirlPath")).Time(8).EaseType(iTween.EaseType.easeInOutSine).Execute();

		yield return new WaitForSeconds(4f);

		crashSound.Play();

		yield return new WaitForSeconds(2.2f);

        targetCamera.gameObject.ShakeRotation(targetCamera.transform.up * 5f).Time(4).EaseType(iTween.EaseType.easeOutSine).IsLocal(false).Execute();

		yield return new WaitForSeconds(4.1f);

		explosionParticles.Play();

		targetCamera.gameObject.ShakeRotation(Vector3.one * 2f).Time(7).EaseType(iTween.EaseType.easeOutSine).IsLocal(false).Execute();

		yield return new WaitForSeconds(0.6f);

		yield return new WaitForSeconds(4f);

		// The 4.5 s wait outlasts the 4 s fade, so the screen is black before the scene loads.
		ScreenFader.FadeOutCamera(4f, Color.black);

		yield return new WaitForSeconds(4.5f);

		SceneLoader.SetCustomEnterLoadColor(Color.black);
		// Single mode replaces every loaded scene with Intro02.
		SceneManager.LoadScene("Intro02", LoadSceneMode.Single);
    }
}
