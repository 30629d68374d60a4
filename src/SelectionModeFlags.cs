using System;

/// <summary>
/// What selections are currently for; selectables accept or refuse each purpose.
/// </summary>
[Flags]
public enum SelectionModeFlags
{
	Default = 1 << 0,
	MemoRepair = 1 << 1,
	SolutionRun = 1 << 2
}
