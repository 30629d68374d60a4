// The game's ship components (Resources/ShipComponents), made in code (stand-in for the asset
// files): each with its name key, scanner position and the part the printer builds.
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;

static class ShipComponentAssets
{
	static readonly List<ShipComponent> components = new List<ShipComponent>();

	/// <summary>Every ship component, in the order the progression screen lists them.</summary>
	public static IEnumerable<ShipComponent> All => components;

	public static void Register()
	{
		Add("ShipComponent_Antenna", "shipcomponent_antenna", new Vector2(120, 80));
		Add("ShipComponent_Thrusters", "shipcomponent_thrusters", new Vector2(640, 200));
		Add("ShipComponent_HullPlating", "shipcomponent_hullplating", new Vector2(380, 150));
		Add("ShipComponent_Navigation", "shipcomponent_navigation", new Vector2(300, 60));
	}

	/// <summary>The asset of that name (for the levels that unlock it).</summary>
	public static ShipComponent Get(string name)
	{
		return components.Find(c => c.name == name);
	}

	static void Add(string name, string key, Vector2 scanPosition)
	{
		ShipComponent component = ScriptableObject.CreateInstance<ShipComponent>();
		component.name = name;
		component.localisationKey = key;
		component.scanPostion = scanPosition;
		component.icon = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		component.objectToBuild = Player.MakeAsset(() =>
		{
			GameObject part = Wire.Go(name.Substring("ShipComponent_".Length));
			part.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
			part.AddComponent<MeshFilter>();
			return part;
		});
		components.Add(component);
		Player.RegisterResource("ShipComponents/" + name, component);
	}
}
