// Job script: the intro cutscene. From a fresh save the game opens Intro01_Full; the sequence plays
// its three shots, waits in shot two for the player to press the cab's screen, and loads Intro02.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class IntroJob
{
	public static void Run()
	{
		Game.Start();
		Game.Until(() => Game.SceneLoaded("Intro01_Full"), "Intro01_Full");
		IntroSequence01 intro = Game.Find<IntroSequence01>();
		GameObject[] shots = (GameObject[])Wire.Get(intro, "shots");
		SpaceShipDisappear ship = (SpaceShipDisappear)Wire.Get(intro, "spaceShipDisappear");
		Transform mount02 = (Transform)Wire.Get(intro, "cameraPosition02");

		Game.Until(() => shots[0].activeSelf && !shots[1].activeSelf, "shot 01, the truck cab");
		// The camera mount's animation fires the engine start-up event as it comes in.
		Game.Until(() => mount02.gameObject.activeSelf, "camera on its second mount");
		mount02.GetComponent<AnimationEventCustom>().CallCustomEvent("EngineStartUp");
		Game.Until(() => ship.HasTakenOff, "the ship took off");
		AudioSource engine = ((EngineStartUpEffect)Wire.Get(intro, "engineStartupSound")).GetComponent<AudioSource>();
		Console.WriteLine("[host] engine sound: " + engine.clip.name + (engine.loop ? " (looping)" : ""));
		Console.WriteLine("[host] ship graphics shown: " + ship.transform.Find("GraphicsRoot").gameObject.activeSelf
			+ ", boosters started: " + ship.GetComponentsInChildren<ParticleSystem>(true).All(p => p.gameObject.activeSelf));

		Game.Until(() => shots[1].activeSelf, "shot 02, driving");
		TruckErrorLight errorLight = (TruckErrorLight)Wire.Get(intro, "truckErrorLight");
		Game.Until(() => (bool)Wire.Get(errorLight, "blinking"), "the cab's error screen blinking");
		Game.Wait(3f);
		Console.WriteLine("[host] still in shot 02 before the press: " + shots[1].activeSelf);
		Game.Click(GameObject.Find("PressScreenButton").GetComponent<Button>());
		Console.WriteLine("[host] error screen blinking after the press: " + Wire.Get(errorLight, "blinking"));

		Game.Until(() => shots[2].activeSelf, "shot 03, the fly-by");
		GameObject sign = (GameObject)Wire.Get(intro, "spaceConstructionSign01");
		Vector3 pathEnd = iTweenPath.GetPath("SignWhirlPath").Last();
		Game.Wait(12f);
		Console.WriteLine("[host] construction sign at " + sign.transform.position + ", its whirl path ends at " + pathEnd);
		Game.Until(() => Game.SceneLoaded("Intro02"), "Intro02 after the intro");
	}
}
