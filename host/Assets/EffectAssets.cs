// The game's effects (Resources/EffectCollections/DefaultEffects) and DefaultAssetLists/DefaultAssets, made in code (stand-in for the asset files).
static class EffectAssets
{
	public static void Register()
	{
	}
}
