// The game's levels (ContainerContents, LevelCollection), made in code (stand-in for the asset files).
static class LevelAssets
{
	public static void Register()
	{
	}
}
