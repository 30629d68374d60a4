// The game's machines (Resources/SolutionItemInfos and their prefabs), made in code (stand-in for
// the asset files). Every prefab is named after its saved item id and laid out on the tile grid
// (1 unit tiles, tile y grows toward world -z): the machine's own tile at the origin with its
// ProcessorInput, outputs one tile further along y, each belt part with Start and Finish points
// and a roll effect; a box collider over the footprint makes it clickable and blocks drops.
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;

static class MachineAssets
{
	static readonly Dictionary<string, SolutionItemInfo> infos = new Dictionary<string, SolutionItemInfo>();

	/// <summary>The info of a machine by its item id (Conveyor, Receptor, Magnet...).</summary>
	public static SolutionItemInfo Info(string id)
	{
		return infos[id];
	}

	public static void Register()
	{
		Add<ConveyorBelt>("Conveyor", "conveyor", 'c', false, Belt);
		Add<Receptor>("Receptor", "receptor", 'r', false, receptor =>
		{
			Wire.Go("Spawn", receptor.transform).transform.localPosition = new Vector3(0f, 1.5f, 0f);
			Wire.Make<ParticleSystem>("TeleportParticles", receptor.transform);
			Wire.Make<SpriteRenderer>("Icon", receptor.transform).transform.localPosition = Vector3.up;
			Wire.Set(receptor, "meshRenderer", receptor.transform.Find("Body").GetComponent<MeshRenderer>());
			receptor.changeEffectPrefab = EffectAssets.Effect<ResourceChangeEffect>("ResourceChangeEffect01");
			receptor.wrongEffectPrefab = EffectAssets.Effect<ResourceWrongEffect>("ResourceWrongEffect01");
		}, "resource_iron", 2);
		Add<ProcessorGrinder>("Grinder", "grinder", 'g', true, grinder => Outputs(grinder, (0, 1)), "resource_iron", 4, "resource_copper", 2);
		Add<ProcessorMagnet>("Magnet", "magnet", 'm', true, magnet =>
		{
			Outputs(magnet, "outputMetal", "outputNonMetal");
			Wire.Set(magnet, "coilUVPanner", Animated<MagnetCoilAnimator>("Coil", magnet));
		}, "resource_iron", 4, "resource_copper", 2);
		Add<ProcessorSieve>("Sieve", "sieve", 's', true, sieve =>
		{
			Outputs(sieve, "outputSmall", "outputLarge");
			// Two screens shaken in turn, a second each, each with its falling sand.
			Wire.Set(sieve, "rotatingSieves", new[] { Animated<RotateTransformEase>("Screen0", sieve), Animated<RotateTransformEase>("Screen1", sieve) });
			Wire.Set(sieve, "particles", new[] { Wire.Make<ParticleSystem>("Sand0", sieve.transform), Wire.Make<ParticleSystem>("Sand1", sieve.transform) });
		}, "resource_iron", 3, "resource_plastic", 2);
		Add<ProcessorThermal>("Thermal", "thermal", 't', true, thermal =>
		{
			Outputs(thermal, "outputMolten", "outputNotMolten");
			Wire.Set(thermal, "thermalAnimator", Animated<ThermalAnimator>("Heater", thermal));
		}, "resource_iron", 3, "resource_glass", 2);
		Add<ProcessorDissolver>("Dissolver", "dissolver", 'd', true, dissolver =>
		{
			Outputs(dissolver, "outputDissolved", "outputUndissolved");
			Wire.Set(dissolver, "solventResource", Resources.Load<Resource>("GameResources/resource_solvent"));
		}, "resource_glass", 3, "resource_plastic", 2);
		Add<ProcessorSpectrograph>("Spectrograph", "spectrograph", 'p', true, spectrograph =>
		{
			Outputs(spectrograph, "outputPure", "outputOther");
			Wire.Set(spectrograph, "resourceSelected", Resources.Load<Resource>("GameResources/resource_glass"));
			Wire.Set(spectrograph, "coilUVPanner", Animated<MagnetCoilAnimator>("Coil", spectrograph));
			Wire.Make<ParticleSystem>("SpecterParticles", spectrograph.transform);
		}, "resource_glass", 4, "resource_copper", 2);
		Add<ProcessorStreamSeparator>("StreamSeparator", "streamseparator", 'x', true, separator =>
		{
			Outputs(separator, "outputSolid", "outputLiquid");
			Wire.Set(separator, "centerPoint", Wire.Go("Center", separator.transform).transform);
		}, "resource_iron", 2, "resource_rubber", 2);
		Add<ProcessorEddyCurrent>("EddyCurrent", "eddycurrent", 'e', true, eddy =>
		{
			Outputs(eddy, "outputNonFerrous", "outputOther");
			Wire.Set(eddy, "coilAnimator", Animated<MagnetCoilAnimator>("Coil", eddy));
		}, "resource_copper", 4, "resource_iron", 2);
		Add<ProcessorEvaporator>("Evaporator", "evaporator", 'v', true, evaporator => Outputs(evaporator, "outputEvaporated", "outputNotEvaporated"), "resource_iron", 3, "resource_glass", 1);
		Add<ProcessorEnergyConverter>("EnergyConverter", "energyconverter", 'n', true, converter =>
		{
			Wire.Set(converter, "coilUVPanner", Animated<MagnetCoilAnimator>("Coil", converter));
			Wire.Make<ParticleSystem>("CombustionParticles", converter.transform);
		}, "resource_copper", 3, "resource_iron", 3);
		Add<ProcessorCentrifuge>("Centrifuge", "centrifuge", 'f', true, centrifuge => Outputs(centrifuge, "outputHighDensity", "outputLowDensity"), "resource_aluminium", 3, "resource_iron", 2);
		Add<ProcessorBioLeacher>("BioLeacher", "bioleacher", 'b', true, leacher => Outputs(leacher, "outputMetal", "outputNonMetal"), "resource_glass", 2, "resource_water", 2);
	}

	/// <summary>A SolutionItemInfo and its prefab: the item on the root with its collider, placing and highlighting parts and body.</summary>
	static void Add<T>(string id, string key, char shorthand, bool processor, System.Action<T> build, params object[] cost) where T : SolutionItem
	{
		SolutionItemInfo info = ScriptableObject.CreateInstance<SolutionItemInfo>();
		info.name = id;
		info.localizationKey = key;
		info.shorthandIDChar = shorthand;
		info.canBePrinted = processor;
		info.icon = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		info.icon.name = id + "Icon";
		List<MaterialContent> buildCost = new List<MaterialContent>();
		for (int i = 0; i < cost.Length; i += 2)
			buildCost.Add(new MaterialContent(Resources.Load<Resource>("GameResources/" + cost[i]), (int)cost[i + 1]));
		info.buildCost = buildCost.ToArray();
		info.solutionItem = Player.MakeAsset(() =>
		{
			T item = Wire.Make<T>(id);
			item.info = info;
			item.footprint = new SolutionFootprint();
			item.footprint.tiles.Add(new SolutionFootprint.FootprintLocation { isCenter = true });
			MeshRenderer body = Body("Body", item.transform);
			item.gameObject.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
			item.gameObject.AddComponent<PlaceableObject>();
			item.gameObject.AddComponent<PlaceableValidityDisplayDefault>();
			item.gameObject.AddComponent<SelectHighlighter>().affectedRenderers = new[] { body };
			if (processor)
			{
				BeltPart<ProcessorInput>("Input", item.transform, Vector3.zero);
				Wire.Set(item, "energyUseEffect", EffectAssets.Effect<EnergyUseEffect>("EnergyUseEffect01"));
			}
			build(item);
			Wire.BlankAll(item.gameObject);
			return item;
		});
		infos[id] = info;
		Player.RegisterResource("SolutionItemInfos/" + id, info);
	}

	/// <summary>A conveyor belt: Start and Finish one tile apart along the flow, and its roll effect.</summary>
	static void Belt(ConveyorBelt belt)
	{
		Point("Start", belt.transform, new Vector3(0f, 0.5f, 0.5f));
		Point("Finish", belt.transform, new Vector3(0f, 0.5f, -0.5f));
		Roll(belt.transform);
	}

	/// <summary>Two outputs one tile further along the flow, left and right of the machine's tile, set on the named fields.</summary>
	static void Outputs(SolutionItem item, string left, string right)
	{
		ProcessorOutput[] outputs = Outputs(item, (-1, 1), (1, 1));
		Wire.Set(item, left, outputs[0]);
		Wire.Set(item, right, outputs[1]);
		AddTile(item, 0, 1);
		BoxCollider box = item.GetComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.5f, -0.5f);
		box.size = new Vector3(3f, 1f, 2f);
	}

	static ProcessorOutput[] Outputs(SolutionItem item, params (int x, int y)[] tiles)
	{
		ProcessorOutput[] outputs = new ProcessorOutput[tiles.Length];
		for (int i = 0; i < tiles.Length; i++)
		{
			outputs[i] = BeltPart<ProcessorOutput>("Output" + i, item.transform, new Vector3(tiles[i].x, 0f, -tiles[i].y));
			AddTile(item, tiles[i].x, tiles[i].y);
		}
		if (tiles.Length == 1)
		{
			BoxCollider box = item.GetComponent<BoxCollider>();
			box.center = new Vector3(0f, 0.5f, -0.5f);
			box.size = new Vector3(1f, 1f, 2f);
		}
		return outputs;
	}

	static void AddTile(SolutionItem item, int x, int y)
	{
		item.footprint.tiles.Add(new SolutionFootprint.FootprintLocation { x = x, y = y });
	}

	/// <summary>A processor's input or output belt: Start at its tile's entry edge, Finish at its centre.</summary>
	static T BeltPart<T>(string name, Transform parent, Vector3 position) where T : Component
	{
		T part = Wire.Make<T>(name, parent);
		part.transform.localPosition = position;
		Point("Start", part.transform, new Vector3(0f, 0.5f, 0.5f));
		Point("Finish", part.transform, new Vector3(0f, 0.5f, 0f));
		Roll(part.transform);
		return part;
	}

	static void Point(string name, Transform parent, Vector3 position)
	{
		Wire.Go(name, parent).transform.localPosition = position;
	}

	static void Roll(Transform parent)
	{
		Body("Belt", parent).gameObject.AddComponent<ConveyorRollEffect>();
	}

	/// <summary>An animator part (coil, heater) on its own renderer.</summary>
	static T Animated<T>(string name, Component machine) where T : Component
	{
		return Body(name, machine.transform).gameObject.AddComponent<T>();
	}

	/// <summary>A mesh part with its own material (blank art).</summary>
	public static MeshRenderer Body(string name, Transform parent)
	{
		MeshRenderer renderer = Wire.Make<MeshRenderer>(name, parent);
		renderer.gameObject.AddComponent<MeshFilter>();
		renderer.sharedMaterial = new Material(Shader.Find("Standard"));
		return renderer;
	}
}
