// Stand-in for UnityEngine's Physics and QueryTriggerInteraction (Unity's API, plain .NET implementation).
namespace UnityEngine
{
	public enum QueryTriggerInteraction
	{
		UseGlobal = 0,
		Ignore = 1,
		Collide = 2
	}

	/// <summary>
	/// Ray queries against the enabled box and sphere colliders of active objects. Nothing is
	/// simulated.
	/// </summary>
	public class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		/// <summary>
		/// The nearest collider the ray enters within maxDistance whose object's layer is in layerMask.
		/// Triggers are hit unless queryTriggerInteraction is Ignore.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float nearest = maxDistance;
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			for (int i = 0; i < colliders.Length; i++)
			{
				Collider collider = colliders[i];
				if (collider == null || !collider.enabled)
				{
					continue;
				}
				GameObject owner = collider.gameObject;
				if (owner == null || !owner.activeInHierarchy || ((1 << owner.layer) & layerMask) == 0)
				{
					continue;
				}
				if (collider.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
				{
					continue;
				}
				RaycastHit hit;
				if (collider.IntersectRay(ray, nearest, out hit) && (!found || hit.distance < nearest))
				{
					hitInfo = hit;
					nearest = hit.distance;
					found = true;
				}
			}
			return found;
		}
	}
}
