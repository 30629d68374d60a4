/// <summary>
/// Three drag callbacks, for its start, while held, and its release.
/// </summary>
public interface IDraggable
{
	void OnDragStart();

	void OnDragHold();

	void OnDragRelease();
}
