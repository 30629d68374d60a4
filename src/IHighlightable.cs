/// <summary>
/// Receives a HighlightType state, such as Off, through one SetHighlight call.
/// </summary>
public interface IHighlightable
{
	void SetHighlight(HighlightType highlight);
}
