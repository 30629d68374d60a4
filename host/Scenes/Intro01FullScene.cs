// The intro cutscene scene (stand-in for the scene file): IntroSequence01 with its three shots, the
// truck cab, the ship that takes off, the camera mounts, the sign's whirl path and the screen
// button the player presses in shot two.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Intro01FullScene
{
	public static void Build(Scene scene)
	{
		Wire.Make<EventSystem>("EventSystem");
		RenderSettings.skybox = new Material(Shader.Find("Skybox/Procedural"));

		IntroSequence01 intro = Wire.Make<IntroSequence01>("IntroSequence01");
		GameObject[] shots = { Wire.Go("Shot01_Truck"), Wire.Go("Shot02_Drive"), Wire.Go("Shot03_FlyBy") };
		Wire.Set(intro, "shots", shots);

		Camera camera = Wire.Make<Camera>("IntroCamera");
		camera.tag = "MainCamera";
		Wire.Set(intro, "targetCamera", camera);
		Transform mount01 = Wire.Make<Animator>("CameraPosition01", shots[0].transform).transform;
		Transform mount02 = Wire.Make<Animator>("CameraPosition02", shots[0].transform).transform;
		Wire.Set(intro, "cameraPosition01", mount01);
		Wire.Set(intro, "cameraPosition02", mount02);
		Wire.Set(intro, "cameraPosition03", Wire.Go("CameraPosition03", shots[1].transform).transform);
		Wire.Set(intro, "cameraPosition04", Wire.Go("CameraPosition04", shots[2].transform).transform);

		Animator bob = Wire.Make<Animator>("Bob");
		bob.gameObject.AddComponent<NavMeshAgent>();
		Wire.Set(intro, "bobAnimator", bob);
		GameObject cabin = Wire.Go("TruckCabin");
		Wire.Set(intro, "truckCabin", cabin);
		Wire.Set(intro, "bobTruckPosition", Wire.Go("BobTruckPosition", cabin.transform).transform);
		Wire.Set(intro, "shot02TruckPos", Wire.Go("Shot02TruckPos", shots[1].transform).transform);
		Wire.Set(intro, "buttonsActivated", new[] { Wire.Go("Button01", cabin.transform).transform, Wire.Go("Button02", cabin.transform).transform, Wire.Go("Button03", cabin.transform).transform });

		MeshRenderer overheadLight = Wire.Make<MeshRenderer>("OverheadLight", cabin.transform);
		overheadLight.sharedMaterial = new Material(Shader.Find("Standard"));
		Wire.Set(intro, "overheadLight", overheadLight);

		FaceTransform gear = Wire.Make<FaceTransform>("GearSwitcher", cabin.transform);
		Wire.Set(gear, "target", Wire.Go("GearTarget", cabin.transform).transform);
		gear.enabled = false;
		Wire.Set(intro, "gearSwitcher", gear);

		// The ship: its start-up sound lasts long enough to start the boosters (7 s in) before take-off.
		SpaceShipDisappear ship = Wire.Make<SpaceShipDisappear>("SpaceShip", shots[0].transform);
		GameObject graphics = Wire.Go("GraphicsRoot", ship.transform);
		AudioSource shipAudio = ship.gameObject.AddComponent<AudioSource>();
		shipAudio.clip = AudioClip.Create("ShipPowerUp", 44100 * 12, 1, 44100, false);
		Wire.Set(ship, "audioSource", shipAudio);
		Wire.Set(ship, "graphicsRoot", graphics);
		Wire.Set(ship, "shutters", new[] { Wire.Go("Shutter01", graphics.transform), Wire.Go("Shutter02", graphics.transform) });
		Wire.Set(ship, "boosters", new[] { Wire.Make<ParticleSystem>("Booster", graphics.transform, false) });
		Wire.Set(intro, "spaceShipDisappear", ship);

		// The engine start-up sound, played by the camera mount's animation event when it comes in.
		EngineStartUpEffect engine = Wire.Make<EngineStartUpEffect>("EngineStartUp", cabin.transform);
		engine.gameObject.AddComponent<AudioSource>().clip = AudioClip.Create("EngineStartUp", 44100 * 2, 1, 44100, false);
		Wire.Set(intro, "engineStartupSound", engine);
		AnimationEventCustom events = mount02.gameObject.AddComponent<AnimationEventCustom>();
		AnimationEventCustom.AnimationEvent startUp = new AnimationEventCustom.AnimationEvent { id = "EngineStartUp", callback = new UnityEngine.Events.UnityEvent() };
		startUp.callback.AddListener(engine.PlayStartUp);
		events.customEvents = new[] { startUp };

		Wire.Set(intro, "truckErrorLight", Wire.Make<TruckErrorLight>("TruckErrorLight", cabin.transform));

		// The player presses the cab's screen through a full-screen button.
		Button screen = Wire.Make<Button>("PressScreenButton", Wire.Make<Canvas>("IntroCanvas").transform);
		screen.onClick.AddListener(intro.OnPressedScreen);

		// Shot three: the construction sign whirls along its path.
		Wire.Set(intro, "spaceConstructionSign01", Wire.Go("SpaceConstructionSign01", shots[2].transform));
		iTweenPath path = Wire.Make<iTweenPath>("SignWhirlPath", shots[2].transform);
		path.pathName = "SignWhirlPath";
		path.nodes.AddRange(new[] { new Vector3(0f, 0f, 20f), new Vector3(-4f, 3f, 12f), new Vector3(3f, 1f, 6f), new Vector3(0f, 0f, 1f) });
	}
}
