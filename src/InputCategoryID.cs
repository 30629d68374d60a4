/// <summary>
/// Two input categories, Development as zero and CoreGameplay as one.
/// </summary>
public enum InputCategoryID
{
	Development,
	CoreGameplay
}
