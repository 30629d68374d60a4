// The game's Resource assets (stand-in for the asset files in Resources/GameResources): each
// material with its tags. Temperatures in degrees Celsius, density in kg/m3.
using UnityEngine;
using UnityStandIn;

/// <summary>
/// Builds the ten materials that build costs and level particles load by their "GameResources/"
/// path.
/// </summary>
static class ResourceAssets
{
	public static void Register()
	{
		Add("resource_iron", 0, "meltingpoint=1538", "density=7874", "phase=0", "magnetic=true", "metal=true");
		Add("resource_plastic", 1, "meltingpoint=160", "damagetemperature=250", "density=950", "phase=0", "combustionEnergy=40");
		Add("resource_glass", 2, "meltingpoint=1400", "density=2500", "phase=0");
		Add("resource_solvent", 3, "boilingpoint=78", "density=789", "phase=1", "combustionEnergy=30");
		Add("resource_copper", 4, "meltingpoint=1085", "density=8960", "phase=0", "metal=true", "nonferrous=true");
		Add("resource_aluminium", 5, "meltingpoint=660", "density=2700", "phase=0", "metal=true", "nonferrous=true");
		Add("resource_gold", 6, "meltingpoint=1064", "density=19300", "phase=0", "metal=true", "nonferrous=true", "dissolvable=true");
		Add("resource_water", 7, "boilingpoint=100", "density=1000", "phase=1");
		Add("resource_sand", 8, "meltingpoint=1700", "density=1600", "phase=0");
		Add("resource_rubber", 9, "damagetemperature=200", "density=1100", "phase=0", "combustionEnergy=35");
	}

	/// <summary>
	/// Each tag string is one "key=value" pair, and every value stays a string, so "density=7874"
	/// is stored as key "density" and value "7874".
	/// </summary>
	static void Add(string id, int textureIndex, params string[] tags)
	{
		Resource resource = ScriptableObject.CreateInstance<Resource>();
		resource.name = id;
		resource.resourceID = id;
		resource.textureIndex = textureIndex;
		resource.icon = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		foreach (string tag in tags)
		{
			// A tag needs an '=' or pair[1] throws. A second '=' would cut the value short.
			string[] pair = tag.Split('=');
			// Each tag takes the resource's own icon as its tagIcon.
			resource.tags.Add(new Resource.ResourceTag { key = pair[0], value = pair[1], tagIcon = resource.icon });
		}
		// The tag dictionary is built in OnEnable, which ran before the tags were set.
		typeof(Resource).GetMethod("OnEnable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(resource, null);
		// This must run before MachineAssets.Add and LevelAssets.Amounts, which load these
		// resources by the same path.
		Player.RegisterResource("GameResources/" + id, resource);
	}
}
