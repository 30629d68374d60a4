// The game's machines (Resources/SolutionItemInfos and their prefabs), made in code (stand-in for the asset files).
static class MachineAssets
{
	public static void Register()
	{
	}
}
