/*
 * Covers the particle inspect widget and the resource tooltip in two ways, through the host's
 * inspect job and in process. The in-process tests check icon building for a particle's contents,
 * styled tag values under the Celsius and Fahrenheit scales, inventory counts with an unknown id
 * present, and parsing tag values independently of culture. Each in-process test resets the Player
 * and registers assets, then builds only the pieces it needs.
 */
using System.Globalization;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>The inspect job: the particle widget, its resource icons and the resource tooltip's styled tags.</summary>
public class InspectTests
{
	[Fact]
	public void WidgetAndTooltipShowParticlesAndTagsInBothScales()
	{
		HostRun run = HostRun.Job("inspect");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("[host] widget on particle 1 (4 resource_iron): shown True, 0.70 above it; 4 icons: resource_iron, resource_iron, resource_iron, resource_iron", run.Output);
		Assert.Contains("[host] widget on particle 3 (12 resource_sand, 6 resource_glass): shown True, 0.96 above it; 2 icons: resource_sand x12, resource_glass x6", run.Output);
		Assert.Contains("[host] tooltip Iron: meltingpoint 1538 °C, density 7874 kg/m³, phase solid, magnetic true, metal true", run.Output);
		Assert.Contains("[host] tooltip Iron: meltingpoint 2800 °F, density 7874 kg/m³, phase solid, magnetic true, metal true", run.Output);
		Assert.Contains("[host] pinned, 6 s later: alpha 1", run.Output);
		Assert.Contains("[host] unpinned, 1 s later: alpha 0, pin button shown False", run.Output);
		Assert.Contains("[host] container sidebar particle: 2 icons: resource_sand x12, resource_glass x6", run.Output);
		Assert.Contains("[host] container sidebar particle: 3 icons: resource_iron, resource_iron, resource_plastic", run.Output);
		// The saved config keeps the scale the job last switched to.
		Assert.Contains("<temperatureScale>Fahrenheit</temperatureScale>", run.File("Config.txt"));
	}

	[Fact]
	public void IconsCollapseAbove16UnitsAndTagValuesFollowTheScale()
	{
		Player.Reset();
		Assets.Register();
		Resource iron = Resources.Load<Resource>("GameResources/resource_iron");
		Resource glass = Resources.Load<Resource>("GameResources/resource_glass");
		GameObject root = Wire.Go("Root", null, false);
		ParticleIcon icon = SidebarPanels.ParticleIconTemplate("Icon", root.transform);
		Wire.BlankAll(root);
		// Ten iron plus six glass is 16 units, so there is one icon per unit and all 16 counts are
		// hidden. One more glass unit, 17 in all, collapses them into one icon per resource,
		// counting 10 and 7.
		string[] expanded = Build(icon, iron, 10, glass, 6);
		Assert.Equal(16, expanded.Length);
		Assert.All(expanded, count => Assert.Equal("", count));
		Assert.Equal(new[] { "10", "7" }, Build(icon, iron, 10, glass, 7));

		// A fresh config data object uses the default scale, which shows as °C here.
		GameConfig.data = new GameConfig.GameConfigData();
		string Styled(string key) => ResourceTagUtility.GetStyledTagValueString(iron.tags.First(t => t.key == key));
		Assert.Equal(new[] { "1538 °C", "7874 kg/m³" }, new[] { Styled("meltingpoint"), Styled("density") });
		// Only the melting point follows the scale, 1538 °C becoming 2800 °F. Density keeps kg/m³.
		GameConfig.data.temperatureScale = UnitConversion.TemperatureScale.Fahrenheit;
		Assert.Equal(new[] { "2800 °F", "7874 kg/m³" }, new[] { Styled("meltingpoint"), Styled("density") });
	}

	[Fact]
	public void AnInventoryEntryOfAnUnknownIdLeavesTheOthersCounted()
	{
		Player.Reset();
		Assets.Register();
		GameSave.data = new GameSaveData();
		// The unknown id is added first, so iron is still added, removed and counted: 2 - 1 = 1.
		ResourceInventory.AddResource("resource_unknown", 1);
		ResourceInventory.AddResource("resource_iron", 2);
		ResourceInventory.RemoveResource("resource_iron", 1);
		Assert.Equal(1, ResourceInventory.GetResourceCount("resource_iron"));
	}

	[Fact]
	public void TagValuesReadADotDecimalUnderACommaCulture()
	{
		CultureInfo saved = CultureInfo.CurrentCulture;
		// de-DE uses a comma as its decimal separator, so a culture-dependent parse would not read
		// "0.5" as one half. -1 is the fallback argument.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.Equal(0.5f, new Resource.ResourceTag { key = "density", value = "0.5" }.GetValueAsFloat(-1f));
		}
		finally
		{
			// Restored in finally, so later tests run under the original culture even when the
			// assertion fails.
			CultureInfo.CurrentCulture = saved;
		}
	}

	/// <summary>The counts the built resource icons show (empty where hidden), built under a hidden parent as the sidebar does.</summary>
	static string[] Build(ParticleIcon icon, Resource first, int firstAmount, Resource second, int secondAmount)
	{
		ParticleData data = new ParticleData();
		data.AddResource(first, firstAmount);
		data.AddResource(second, secondAmount);
		// The parent is hidden while the icon builds and shown again before one frame runs and the
		// icons are read.
		icon.transform.parent.gameObject.SetActive(false);
		icon.BuildParticle(data);
		icon.transform.parent.gameObject.SetActive(true);
		Player.Frame();
		// Only children named ResourceIconPrefab count. An icon whose first child is inactive
		// reads as an empty string; any other icon reads as the text of its first Text component.
		return icon.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("ResourceIconPrefab")).Select(i => i.transform.GetChild(0).gameObject.activeSelf ? i.GetComponentInChildren<Text>().text : "").ToArray();
	}
}
