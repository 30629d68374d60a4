// The ship sections' scene names (their ShipSection assets point at them).
static class SectionScenes
{
	public const string Bridge = "Section_Bridge";
	public const string Cargo = "Section_Cargo";
	public const string Printer = "Section_Printer";
	public const string AICore = "Section_AICore";
}
