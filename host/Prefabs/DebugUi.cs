// The UI prefab's the AI log window, its top-bar button, the console window and the debug menus (stand-in for the prefab file).
static class DebugUi
{
	public static void Add(InGameUI ui)
	{
	}
}
