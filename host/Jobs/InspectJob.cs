// Job script: inspect particles and resources. In the container previews clicks a particle of
// Level01 (the widget over it with one icon per unit) and Level02's particle of 18 units (icons
// collapsed with counts, in the installed container's sidebar too), opens the resource tooltip from
// an icon with its styled tags, pins it and lets it fade; switches the temperatures to Fahrenheit in
// the AI core's options and opens the first tooltip again; back in the cargo bay the dispenser's
// sidebar shows the same particle icons.
using System;
using System.Collections.Generic;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

static class InspectJob
{
	public static void Run()
	{
		// Level02 as the run job leaves it (unlocked) and the grinder it needs, as the print job leaves it.
		Game.Start(() =>
		{
			Game.SaveIntroPlayed();
			GameSave.data.AddLevelFlag("Level02", LevelFlags.Unlocked);
			ProcessorInventory.AddBuiltProcessor("Grinder");
		});
		Console.WriteLine("[host] temperatures in " + GameConfig.data.temperatureScale);
		LevelSelectJob.EnterCargoBay("Level01", () =>
		{
			ShowTooltip(Inspect(0), "resource_iron");
			Fade();
		});
		LevelSelectJob.EnterCargoBay("Level02", () => ShowTooltip(Inspect(2), "resource_glass"));
		PrintContainerSidebar();
		OptionsJob.GoToAICore();
		Game.Click((Button)Wire.Get(Game.Find<OptionsMenu>(), "btnImperial"));
		Console.WriteLine("[host] temperatures in " + GameConfig.data.temperatureScale);
		LevelSelectJob.EnterCargoBay("Level01", () => ShowTooltip(Inspect(0), "resource_iron"));
		PrintContainerSidebar();
	}

	/// <summary>Clicks the installed container and prints the particles its sidebar shows.</summary>
	static void PrintContainerSidebar()
	{
		Game.ClickWorld(Game.Find<ContainerDispenser>().transform.position + Vector3.up);
		foreach (ParticleIcon icon in Game.Find<SidebarContainer>().GetComponentsInChildren<ParticleIcon>())
			Console.WriteLine("[host] container sidebar particle: " + Icons(icon));
	}

	/// <summary>Clicks the preview's particle and prints the widget over it; returns the widget's icon.</summary>
	static ParticleIcon Inspect(int index)
	{
		ParticleVisualizer particle = ((List<ParticleVisualizer>)Wire.Get(Game.Find<ContainerVisualizer>(), "particleVisualizers"))[index];
		Game.ClickWorld(particle.transform.position);
		ParticleWidget widget = Game.Find<ParticleWidget>();
		ParticleIcon icon = (ParticleIcon)Wire.Get(widget, "icon");
		Console.WriteLine("[host] widget on particle " + (index + 1) + " (" + string.Join(", ", particle.particleData.contents.Select(c => c.amount + " " + c.resource.resourceID))
			+ "): shown " + ((RectTransform)Wire.Get(widget, "graphicsRoot")).gameObject.activeSelf + ", " + (widget.transform.position.y - particle.transform.position.y).ToString("0.00")
			+ " above it; " + Icons(icon));
		return icon;
	}

	/// <summary>The icon's resource icons (built ones only), with the count each shows when collapsed.</summary>
	static string Icons(ParticleIcon icon)
	{
		Image[] icons = icon.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("ResourceIconPrefab")).ToArray();
		return icons.Length + " icons: " + string.Join(", ", icons.Select(i => Resource(i.sprite).resourceID
			+ (i.transform.GetChild(0).gameObject.activeSelf ? " x" + i.GetComponentInChildren<Text>().text : "")));
	}

	static Resource Resource(Sprite icon)
	{
		return Resources.LoadAll<Resource>("GameResources").First(r => r.icon == icon);
	}

	/// <summary>Clicks the resource's first icon and prints the tooltip's name and tag values.</summary>
	static void ShowTooltip(ParticleIcon icon, string resourceID)
	{
		Game.Click(icon.GetComponentsInChildren<Button>().First(b => Resource(b.GetComponent<Image>().sprite).resourceID == resourceID));
		ResourceTooltip tooltip = Game.Find<ResourceTooltip>();
		Resource resource = Resource(((Image)Wire.Get(tooltip, "resourceIcon")).sprite);
		IEnumerable<TagIcon> shown = ((List<TagIcon>)Wire.Get(tooltip, "tagDisplayPool")).Where(t => t.gameObject.activeSelf);
		IEnumerable<string> tags = resource.tags.Where(t => !t.hidden).Zip(shown, (tag, display) => tag.key + " " + ((Text)Wire.Get(display, "text")).text);
		Console.WriteLine("[host] tooltip " + ((Text)Wire.Get(tooltip, "resourceLabel")).text + ": " + string.Join(", ", tags));
	}

	/// <summary>The tooltip shows, stays while pinned, and fades once unpinned.</summary>
	static void Fade()
	{
		ResourceTooltip tooltip = Game.Find<ResourceTooltip>();
		CanvasGroup group = (CanvasGroup)Wire.Get(tooltip, "canvasRenderer");
		Button pin = ((ToggleSpriteButton)Wire.Get(tooltip, "pinButton")).GetComponent<Button>();
		Game.Wait(0.5f);
		Console.WriteLine("[host] tooltip alpha " + group.alpha);
		Game.Click(pin);
		Game.Wait(6f);
		Console.WriteLine("[host] pinned, 6 s later: alpha " + group.alpha);
		Game.Click(pin);
		Game.Wait(1f);
		Console.WriteLine("[host] unpinned, 1 s later: alpha " + group.alpha + ", pin button shown " + pin.gameObject.activeSelf);
	}
}
