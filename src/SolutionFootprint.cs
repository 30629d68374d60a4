using System;
using System.Collections.Generic;

/// <summary>
/// The grid tiles a solution item covers, as offsets from its centre tile.
/// </summary>
[Serializable]
public class SolutionFootprint
{
	public List<FootprintLocation> tiles = new List<FootprintLocation>();

	[Serializable]
	public class FootprintLocation
	{
		public int x;
		public int y;
		public bool isCenter;
	}
}
