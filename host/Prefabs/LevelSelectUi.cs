// The UI prefab's the level-select group (stand-in for the prefab file).
static class LevelSelectUi
{
	public static void Add(UnityEngine.Transform levelSelectGroup)
	{
	}
}
