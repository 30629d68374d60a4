// The game's ship components (Resources/ShipComponents), made in code (stand-in for the asset files).
static class ShipComponentAssets
{
	public static void Register()
	{
	}
}
