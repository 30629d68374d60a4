/*
 * Builds a compact text code for the current solution. It walks the conveyor graph depth-first
 * from the entry point, appends each conveyor's non-empty shorthand id, and adds "0" for every
 * branch that dead-ends anywhere other than a Receptor.
 */
using System.Collections.Generic;
using System.Text;

public static class SolutionShorthandUtility
{
	public static string SolutionToShorthand()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// The entry point's own id is not written; only the conveyors after it are.
		foreach (IConveyor item in SolutionBuilder.GetEntryPoint().LinkNextConveyors())
		{
			NoteConveyors(item, stringBuilder);
		}
		return stringBuilder.ToString();
	}

	private static void NoteConveyors(IConveyor conveyor, StringBuilder builder)
	{
		if (!string.IsNullOrEmpty(conveyor.GetShortHandID()))
		{
			builder.Append(conveyor.GetShortHandID());
		}
		List<IConveyor> list = conveyor.LinkNextConveyors();
		// A branch ending at a Receptor adds only that Receptor's id, while any other dead end
		// adds a trailing "0".
		if (list == null || list.Count <= 0)
		{
			if (!(conveyor is Receptor))
			{
				builder.Append("0");
			}
		}
		else
		{
			foreach (IConveyor item in list)
			{
				NoteConveyors(item, builder);
			}
		}
	}
}
