// The assets the game loads through Resources (the stand-in for the project's asset files),
// made in code with the values the jobs need.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityStandIn;

/// <summary>
/// Builds in code every asset the game loads through Resources and registers each one with Player
/// under its Resources path.
/// </summary>
static class Assets
{
	public static void Register()
	{
		// The project's layers (its tag manager settings) beyond Unity's built-in ones.
		LayerMask.SetLayerName(8, "Highlight");
		LayerMask.SetLayerName(9, "HighlightError");
		LayerMask.SetLayerName(10, "HighlightHover");
		LayerMask.SetLayerName(11, "HighlightInteractTarget");

		// Order matters here. LevelAssets reads MachineAssets.Info, which throws on an unknown id,
		// and ShipComponentAssets.Get, which returns null on an unknown name, so both must be
		// registered first.
		RegisterSections();
		ResourceAssets.Register();
		ShipComponentAssets.Register();
		MachineAssets.Register();
		LevelAssets.Register();
		// EffectAssets caches its collection on first use. Machine prefabs may already have built
		// it through Effect<T>, and either way the same instance gets registered.
		EffectAssets.Register();

		// The mixer has three groups, two exposed volume parameters that start at 0, and two
		// snapshots.
		AudioMixer mixer = new AudioMixer("AudioMixerMain");
		mixer.AddGroup("Master");
		mixer.AddGroup("Music_Public");
		mixer.AddGroup("Effects_Public");
		mixer.AddExposedParameter("MusicVolume", 0f);
		mixer.AddExposedParameter("EffectsVolume", 0f);
		mixer.AddSnapshot("Main");
		mixer.AddSnapshot("Cutscene");
		Player.RegisterResource("Internal/AudioMixerMain", mixer);

		Player.RegisterResource("VolumeProfiles/SectionSwitchVolumeProfile01", ScriptableObject.CreateInstance<VolumeProfile>());
		Player.RegisterResource(PopupCanvas.PATH, PopupCanvasPrefab.Build());
		Player.RegisterResource("Prefabs/UI/AttentionDrawerCanvas", AttentionDrawerPrefab.Build());
	}

	static void RegisterSections()
	{
		// GoToSection waits for a section's entryState after clicking its button. Picking
		// Section_Cargo, for example, ends in the LevelSelect state.
		AddSection("Section_Bridge", SectionScenes.Bridge, "section_bridge", 0, GameStateManager.GameStateType.Bridge);
		AddSection("Section_Cargo", SectionScenes.Cargo, "section_cargo", 1, GameStateManager.GameStateType.LevelSelect);
		AddSection("Section_Printer", SectionScenes.Printer, "section_printer", 2, GameStateManager.GameStateType.PrinterIdle);
		AddSection("Section_AICore", SectionScenes.AICore, "section_aicore", 3, GameStateManager.GameStateType.AICore);
	}

	static void AddSection(string name, string sceneName, string key, int priority, GameStateManager.GameStateType entryState)
	{
		ShipSection section = ScriptableObject.CreateInstance<ShipSection>();
		section.name = name;
		section.sceneName = sceneName;
		section.sectionNameLocalizationKey = key;
		section.sortingPriority = priority;
		section.entryState = entryState;
		// The section is registered under its own name, so Section_Bridge loads from
		// "ShipSections/Section_Bridge".
		Player.RegisterResource("ShipSections/" + name, section);
	}
}
