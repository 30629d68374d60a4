// Stand-in for UnityEngine.EventSystems.BaseRaycaster (Unity's API, plain .NET implementation).
namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
	}
}
