/// <summary>
/// Named input actions, numbered from zero in their declared order.
/// </summary>
public enum InputActionID
{
	ToggleDebug,
	Zoom,
	RemoveItem,
	CameraRotate
}
