// The game's levels (ContainerContents, their origins and the LevelCollection), made in code
// (stand-in for the asset files). Level01 is the start level: mixed scrap for the magnet, thermal,
// eddy current and sieve, every machine allowed, two hint belts after the entry point, a scrap pile
// as an extra object; it unlocks Level02, which needs a grinder built first and holds a particle of
// 18 units, and Level02 unlocks Level03.
using System.Collections.Generic;
using UnityEngine;

static class LevelAssets
{
	/// <summary>The collection the level selector lists.</summary>
	public static LevelCollection Collection { get; private set; }

	/// <summary>Two belts on the entry point's column (tiles 6,1 and 6,2), as the editor saves a hint solution.</summary>
	const string HintBelts =
		"<?xml version=\"1.0\" encoding=\"utf-16\"?>\n" +
		"<GameSolution xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\n" +
		"  <blueprints>\n" +
		"    <SolutionItemBlueprint xsi:type=\"ConveyorBeltBlueprint\"><itemID>Conveyor</itemID><x>6</x><y>1</y></SolutionItemBlueprint>\n" +
		"    <SolutionItemBlueprint xsi:type=\"ConveyorBeltBlueprint\"><itemID>Conveyor</itemID><x>6</x><y>2</y></SolutionItemBlueprint>\n" +
		"  </blueprints>\n" +
		"</GameSolution>\n";

	public static void Register()
	{
		ContainerOrigin salvage = Origin("Origin_SalvageYard", "origin_salvageyard");
		ContainerOrigin station = Origin("Origin_OrbitalStation", "origin_orbitalstation");

		ContainerContents level01 = Level("Level01", salvage, "level01_hint",
			P("resource_iron", 4), P("resource_plastic", 3), P("resource_copper", 3), P("resource_glass", 2), P("resource_iron", 2, "resource_plastic", 1));
		level01.minimumToCollect = Amounts("resource_iron", 5, "resource_plastic", 3, "resource_copper", 3);
		level01.hintSolution = new TextAsset(HintBelts) { name = "Level01_Hint" };
		level01.fixedSolutionItems = new List<SolutionItemInfo>(SolutionItems("Conveyor", "Receptor", "Magnet", "Sieve", "Grinder", "Thermal", "EddyCurrent", "Centrifuge", "Dissolver", "Evaporator", "StreamSeparator"));
		level01.extraObjects = new[] { new ContainerContents.ExtraObject { gameObject = ScrapPile(), position = SectionCargoScene.Bay + new Vector3(-6f, 0f, -11f) } };
		level01.unlockedKeys = new[] { "Grinder", "Sieve" };
		level01.unlockedShipComponents = new[] { ShipComponentAssets.Get("ShipComponent_Antenna") };

		ContainerContents level02 = Level("Level02", station, "level02_hint",
			P("resource_sand", 12), P("resource_glass", 6), P("resource_sand", 12, "resource_glass", 6));
		level02.minimumToCollect = Amounts("resource_sand", 10, "resource_glass", 6);
		level02.requiredSolutionItems = new[] { MachineAssets.Info("Grinder").solutionItem };

		ContainerContents level03 = Level("Level03", salvage, "level03_hint",
			P("resource_iron", 3), P("resource_aluminium", 3), P("resource_iron", 1, "resource_aluminium", 2));
		level03.minimumToCollect = Amounts("resource_iron", 3, "resource_aluminium", 3);
		level03.requiredSolutionItems = new[] { MachineAssets.Info("Magnet").solutionItem };

		level01.unlockedLevels = new[] { level02 };
		level02.unlockedLevels = new[] { level03 };

		Collection = ScriptableObject.CreateInstance<LevelCollection>();
		Collection.name = "MainLevels";
		Collection.startLevel = level01;
		Collection.levels = new[] { level01, level02, level03 };
	}

	/// <summary>A pile of scrap the start level places in the bay's far corner (tile 0,11).</summary>
	static GameObject ScrapPile()
	{
		return UnityStandIn.Player.MakeAsset(() => MachineAssets.Body("ScrapPile", null).gameObject);
	}

	static ContainerOrigin Origin(string name, string key)
	{
		ContainerOrigin origin = ScriptableObject.CreateInstance<ContainerOrigin>();
		origin.name = name;
		origin.nameKey = key;
		origin.logo = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		origin.logo.name = name + "Logo";
		return origin;
	}

	static ContainerContents Level(string name, ContainerOrigin origin, string hintKey, params ParticleData[] particles)
	{
		ContainerContents level = ScriptableObject.CreateInstance<ContainerContents>();
		level.name = name;
		level.origin = origin;
		level.hintMessageKey = hintKey;
		level.particles.AddRange(particles);
		level.extraObjects = new ContainerContents.ExtraObject[0];
		level.requiredSolutionItems = new SolutionItem[0];
		level.unlockedKeys = new string[0];
		level.unlockedShipComponents = new ShipComponent[0];
		level.unlockedLevels = new ContainerContents[0];
		return level;
	}

	/// <summary>One particle of resource id and amount pairs.</summary>
	static ParticleData P(params object[] contents)
	{
		return new ParticleData { contents = Amounts(contents) };
	}

	static List<MaterialContent> Amounts(params object[] contents)
	{
		List<MaterialContent> list = new List<MaterialContent>();
		for (int i = 0; i < contents.Length; i += 2)
			list.Add(new MaterialContent(Resources.Load<Resource>("GameResources/" + contents[i]), (int)contents[i + 1]));
		return list;
	}

	static IEnumerable<SolutionItemInfo> SolutionItems(params string[] ids)
	{
		foreach (string id in ids)
			yield return MachineAssets.Info(id);
	}
}
