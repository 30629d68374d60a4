// The UI prefab's the printer-select group (stand-in for the prefab file).
static class PrinterSelectUi
{
	public static void Add(UnityEngine.Transform printerSelectGroup)
	{
	}
}
