/// <summary>
/// Highlight states for IHighlightable.SetHighlight; Off is zero, the enum's default.
/// </summary>
public enum HighlightType
{
	Off = 0,
	Normal,
	Hover,
	InteractTarget,
	Error
}
