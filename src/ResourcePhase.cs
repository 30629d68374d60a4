/// <summary>
/// Phase of a resource, stored as an integer in its "phase" tag.
/// </summary>
public enum ResourcePhase
{
	Solid = 0,
	Liquid = 1,
	Gas = 2
}
