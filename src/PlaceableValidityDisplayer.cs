/*
 * Base for visuals that react to a sibling PlaceableObject's validity changes and placement; it
 * subscribes to both in Awake.
 */
using UnityEngine;

public abstract class PlaceableValidityDisplayer : MonoBehaviour
{
	protected abstract void OnValidityUpdate(bool valid);
	protected abstract void OnPlace();

	void Awake()
	{
		PlaceableObject placeable = GetComponent<PlaceableObject>();
		if (placeable != null)
		{
			placeable.onValidityUpdate += OnValidityUpdate;
			placeable.onPlace += OnPlace;
		}
	}
}
