// Stand-in for I2 Localization's I2BasePersistentStorage (the plug-in's API, plain .NET implementation).
namespace I2.Loc
{
	/// <summary>
	/// Base of the game's I2CustomPersistentStorage, which overrides nothing. The plug-in keeps its
	/// settings (such as the chosen language) through this class; the stand-in keeps the language
	/// choice in LocalizationManager for the session, so no member is needed here.
	/// </summary>
	public abstract class I2BasePersistentStorage
	{
	}
}
