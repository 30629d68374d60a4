// Job script: run and score a solution (CargoBayMove on Level01, after the build job). Extends the
// build job's layout with the building tools into one that meets the level's goal through a
// magnet, a thermal, an eddy current and a sieve; runs it from the dispenser's Run button, cycling
// fast-forward, reads the results panel and accepts (Save.txt, the unlock popup); then loads the
// level again, points one receptor at a wrong resource, runs to the error and retries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

static class RunJob
{
	public static void Run()
	{
		Game.Start(Game.SaveIntroPlayed);
		if (Game.State != GameStateManager.GameStateType.CargoBayMove)
			LevelSelectJob.EnterCargoBay("Level01");
		LayOut();
		RunSolution(true);
		PrintResults();
		Accept();

		LevelSelectJob.EnterCargoBay("Level01");
		BuildJob.SetReceptor(At(6, 9), "resource_iron");
		RunSolution(false);
		PrintErrors();
		Game.Click(ResultsButton("buttonRetry"));
		Game.Wait(0.5f);
		Console.WriteLine("[host] after Retry: state " + Game.State + ", panel " + LevelSelectJob.ShownPanel() + ", receptor highlight "
			+ Wire.Get(At(6, 9).GetComponent<SelectHighlighter>(), "currentHighlight"));
	}

	/// <summary>
	/// Keeps the magnet, removes the rest and places: a thermal under the magnet's metal output
	/// (iron on, molten plastic off), belts from its other output to an eddy current (copper off)
	/// and a sieve under its other output (glass small, plastic large), each output on a receptor.
	/// </summary>
	static void LayOut()
	{
		// The wheel pulled back all the way: the far view takes in the whole grid and the dispenser.
		HostInput.SetMousePosition(Camera.main.WorldToScreenPoint(TileManager.use.GetTileByCoords(6, 6).worldCenterPosition));
		HostInput.SetAxis("Mouse ScrollWheel", -1f);
		Player.Frame();
		HostInput.SetAxis("Mouse ScrollWheel", 0f);
		Player.Frame();
		Console.WriteLine("[host] zoomed out: camera at " + Camera.main.transform.position);
		foreach (SolutionItemBlueprint blueprint in SolutionBuilder.CurrentSolution.blueprints.ToList())
		{
			if (!(blueprint.item is ProcessorMagnet))
				BuildJob.Remove(blueprint.item);
		}
		if (!(At(6, 3) is ProcessorMagnet))
			Place("Magnet", 6, 3, "ThresholdSlider", 0.4f);
		Place("Thermal", 5, 5, "TemperatureSlider", 200f);
		BuildJob.SetReceptor(BuildJob.Drag("Receptor", 4, 7), "resource_plastic");
		BuildJob.SetReceptor(BuildJob.Drag("Receptor", 6, 7), "resource_iron");
		BuildJob.Drag("Conveyor", 7, 5);
		BuildJob.Drag("Conveyor", 7, 6);
		BuildJob.Drag("EddyCurrent", 7, 7);
		BuildJob.SetReceptor(BuildJob.Drag("Receptor", 6, 9), "resource_copper");
		Place("Sieve", 8, 9, "SizeSlider", 2f);
		BuildJob.SetReceptor(BuildJob.Drag("Receptor", 7, 11), "resource_glass");
		BuildJob.SetReceptor(BuildJob.Drag("Receptor", 9, 11), "resource_plastic");
		Console.WriteLine("[host] conveyor trace from the entry point: " + SolutionShorthandUtility.SolutionToShorthand());
	}

	static void Place(string id, int x, int y, string slider, float value)
	{
		BuildJob.Select(BuildJob.Drag(id, x, y));
		BuildJob.Tune(slider, value);
	}

	/// <summary>The placed machine on the tile.</summary>
	static SolutionItem At(int x, int y)
	{
		return SolutionBuilder.CurrentSolution.blueprints.Select(b => b.item).FirstOrDefault(item => BuildJob.Tile(item) == x + "," + y);
	}

	/// <summary>
	/// Selects the dispenser, clicks Run and plays until the results panel shows its buttons,
	/// printing the effects the machines and receptors spawn; cycles fast-forward when asked.
	/// </summary>
	static void RunSolution(bool fastForward)
	{
		ContainerDispenser dispenser = Game.Find<ContainerDispenser>();
		Game.ClickWorld(dispenser.transform.position + Vector3.up);
		SidebarContainer container = Game.Find<SidebarContainer>();
		Console.WriteLine("[host] selected the dispenser: panel " + LevelSelectJob.ShownPanel() + ", "
			+ (container.GetComponentsInChildren<ParticleIcon>().Length) + " particle icons");
		Game.Click(container.transform.Find("ButtonRunSolution").GetComponent<Button>());
		Console.WriteLine("[host] after Run: state " + Game.State + ", dispensing " + dispenser.GetIsDispensing());
		Button ffw = container.transform.Find("ButtonFastforwardSolution").GetComponent<Button>();
		HashSet<int> seen = new HashSet<int>();
		int frame = 0;
		Game.Until(() =>
		{
			if (fastForward && ++frame % 30 == 0 && frame >= 60 && frame <= 120)
			{
				Game.Click(ffw);
				Console.WriteLine("[host] fast-forward: " + SolutionRunner.FFWState + ", time scale " + Time.timeScale);
			}
			PrintEffects(seen);
			return LevelSelectJob.ShownPanel() == "TestResults" && ResultsButton("buttonRetry").gameObject.activeSelf;
		}, "the results panel with its buttons", 300f);
		Console.WriteLine("[host] run stopped: state " + Game.State + ", dispensing " + dispenser.GetIsDispensing() + ", time scale " + Time.timeScale);
	}

	/// <summary>Prints each new energy, resource and error effect with the machine it shows over.</summary>
	static void PrintEffects(HashSet<int> seen)
	{
		foreach (Component effect in UnityEngine.Object.FindObjectsOfType<EnergyUseEffect>().Cast<Component>()
			.Concat(UnityEngine.Object.FindObjectsOfType<ResourceChangeEffect>()).Concat(UnityEngine.Object.FindObjectsOfType<ResourceWrongEffect>())
			.Concat(UnityEngine.Object.FindObjectsOfType<DestroyAfterTime>().Where(e => e.name.StartsWith("ErrorEffect01"))))
		{
			if (!seen.Add(effect.GetInstanceID()))
				continue;
			GameTile tile = TileManager.use.GetTileForWorldPosition(new Vector3(effect.transform.position.x, 0f, effect.transform.position.z));
			SolutionItem item = tile == null || tile.occupyingObject == null ? null : tile.occupyingObject.GetComponent<SolutionItem>();
			string text = string.Join(" ", effect.GetComponentsInChildren<Text>().Where(t => t.gameObject.activeSelf).Select(t => t.text));
			Console.WriteLine("[host] t=" + SolutionRunner.GetSolutionDuration().ToString("0.0") + "s " + effect.name.Replace("(Clone)", "") + " " + text
				+ " over " + (item == null ? "nothing" : item.name.Replace("(Clone)", "") + " " + BuildJob.Tile(item)));
		}
	}

	static Button ResultsButton(string field)
	{
		return (Button)Wire.Get(Game.Find<SidebarTestResults>(), field);
	}

	static void PrintResults()
	{
		SidebarTestResults results = Game.Find<SidebarTestResults>();
		Console.WriteLine("[host] results: time " + ((Text)Wire.Get(results, "timerText")).text + ", energy " + ((Text)Wire.Get(results, "energyText")).text
			+ ", accept offered " + ResultsButton("buttonAccept").gameObject.activeSelf);
		foreach (KeyValuePair<ResourceRecoverGroup, bool> row in (Dictionary<ResourceRecoverGroup, bool>)Wire.Get(results, "recoverGroups"))
		{
			ResourceRecoverGroup group = row.Key;
			Console.WriteLine("[host] recovered " + group.TargetResource.resourceID + ": " + group.recoverScore + " (minimum " + group.targetScore + ", in the container "
				+ group.maxCollectable + "), bar " + ((Text)Wire.Get(group.recoverBar, "scoreText")).text + ", " + (row.Value ? "met" : "missed"));
		}
		Console.WriteLine("[host] unrecycled particles shown: " + ((ParticleIcon)Wire.Get(results, "particleIconPrefab")).transform.parent.GetComponentsInChildren<ParticleIcon>().Length);
	}

	static void Accept()
	{
		Game.Click(ResultsButton("buttonAccept"));
		LevelSelectJob.ConfirmPopups(() => Game.State == GameStateManager.GameStateType.LevelSelect, 30f);
		Game.Until(() => Game.State == GameStateManager.GameStateType.LevelSelect, "the level list after Accept");
		XElement save = XElement.Load(System.IO.Path.Combine(Application.persistentDataPath, "Save.txt"));
		foreach (XElement level in save.Descendants("LevelSaveData"))
			Console.WriteLine("[host] Save.txt level " + level.Element("levelID").Value + ": " + level.Element("levelFlags").Value + ", record time "
				+ level.Element("recordTime").Value + ", record energy " + level.Element("recordEnergy").Value);
		Console.WriteLine("[host] Save.txt pinged levels: " + Values(save, "pingLevelIDs", "string"));
		Console.WriteLine("[host] Save.txt machines: " + Values(save, "builtProcessors", "id"));
		Console.WriteLine("[host] Save.txt stored resources: " + string.Join(", ", save.Descendants("ResourceInventoryEntry").Select(r => r.Element("id").Value + " " + r.Element("amount").Value)));
		Console.WriteLine("[host] Save.txt ship components: " + string.Join(", ", save.Descendants("GameProgressEntry").Select(e => e.Element("key").Value + " " + e.Element("state").Value)));
	}

	static string Values(XElement save, string list, string item)
	{
		return string.Join(", ", save.Element(list).Descendants(item).Select(e => e.Value));
	}

	/// <summary>The error list, the labels over the sources, their highlight and the bay light's flash.</summary>
	static void PrintErrors()
	{
		SidebarTestResults results = Game.Find<SidebarTestResults>();
		Transform errors = ((RectTransform)Wire.Get(results, "errorMessagePrefab")).parent;
		foreach (TMPro.TMP_Text message in errors.GetComponentsInChildren<TMPro.TMP_Text>())
			Console.WriteLine("[host] error listed: " + message.text.Replace("\n", " | "));
		foreach (Canvas label in (List<Canvas>)Wire.Get(results, "errorMessagesWorld"))
		{
			SolutionItem item = SolutionRunner.GetErrorMessages().Select(e => e.source).First(s => s.transform.position + Vector3.up * 2.8f == label.transform.position);
			Console.WriteLine("[host] error label over " + item.name.Replace("(Clone)", "") + " " + BuildJob.Tile(item) + ", highlight "
				+ Wire.Get(item.GetComponent<SelectHighlighter>(), "currentHighlight"));
		}
		foreach (ResourceWrongEffect effect in UnityEngine.Object.FindObjectsOfType<ResourceWrongEffect>())
			Console.WriteLine("[host] wrong-resource effect: " + string.Join(", ", effect.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text)));
		Light light = Game.Find<LightAnimator>().GetComponent<Light>();
		Console.WriteLine("[host] bay light: color " + light.color + ", intensity " + light.intensity + "; accept offered " + ResultsButton("buttonAccept").gameObject.activeSelf);
		Game.Wait(2f);
		Console.WriteLine("[host] bay light after the flashes: color " + light.color + ", intensity " + light.intensity);
	}
}
