// Stand-in for UnityEngine's Space (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
