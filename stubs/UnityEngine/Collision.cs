// Stand-in for UnityEngine's Collision (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	/// <summary>
	/// A contact passed to OnCollisionEnter. The stand-in simulates no physics, so none is ever made;
	/// the type exists for the game's message handlers.
	/// </summary>
	public class Collision
	{
	}
}
