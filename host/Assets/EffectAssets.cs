// The game's effects (Resources/EffectCollections/DefaultEffects) and DefaultAssetLists/DefaultAssets,
// made in code (stand-in for the asset files): each effect prefab with the parts its script looks up.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

static class EffectAssets
{
	static EffectCollection collection;

	public static void Register()
	{
		DefaultAssetList defaults = ScriptableObject.CreateInstance<DefaultAssetList>();
		defaults.selectSound = AudioClip.Create("select", 4410, 1, 44100, false);
		defaults.buttonSound1 = AudioClip.Create("button1", 4410, 1, 44100, false);
		defaults.buttonSound2 = AudioClip.Create("button2", 4410, 1, 44100, false);
		Player.RegisterResource("DefaultAssetLists/DefaultAssets", defaults);
		Player.RegisterResource("EffectCollections/DefaultEffects", Collection());
	}

	/// <summary>The effect prefab of that name (machines and receptors hold some of them).</summary>
	public static T Effect<T>(string name) where T : Component
	{
		return Collection().effectGameObjects.First(effect => effect.name == name).GetComponent<T>();
	}

	static EffectCollection Collection()
	{
		if (collection != null)
			return collection;
		collection = ScriptableObject.CreateInstance<EffectCollection>();
		collection.name = "DefaultEffects";
		collection.effectGameObjects = Player.MakeAsset(() => new[]
		{
			Effect("ErrorEffect01", effect => { }),
			Effect("EnergyUseEffect01", effect => Wire.Set(effect.AddComponent<EnergyUseEffect>(), "text", Wire.Make<Text>("Text", effect.transform))),
			Effect("ResourceChangeEffect01", effect =>
			{
				effect.AddComponent<ResourceChangeEffect>();
				Wire.Make<Image>("Icon", effect.transform);
				Wire.Make<Text>("AmountText", effect.transform);
			}),
			Effect("ResourceWrongEffect01", effect =>
			{
				effect.AddComponent<ResourceWrongEffect>();
				Transform icon = Wire.Make<RectTransform>("ResourceIconPrefab", Wire.Go("Icons", effect.transform).transform).transform;
				Wire.Make<Image>("Icon", icon);
				Wire.Make<Text>("Amount", icon);
			}),
		});
		return collection;
	}

	/// <summary>An effect that removes itself after a few seconds.</summary>
	static GameObject Effect(string name, System.Action<GameObject> build)
	{
		GameObject effect = Wire.Go(name);
		effect.AddComponent<DestroyAfterTime>();
		build(effect);
		Wire.BlankAll(effect);
		return effect;
	}
}
