using System;

namespace ALTALIA.Save
{
	/// <summary>
	/// State of a level, stored per level in the save file.
	/// </summary>
	[Flags]
	public enum LevelFlags
	{
		Unlocked = 1 << 0,
		Finished = 1 << 1
	}
}
