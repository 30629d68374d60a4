/// <summary>
/// Four processor animation stages, Off being zero, then EaseIn, On, EaseOut.
/// </summary>
public enum ProcessorAnimStage
{
	Off = 0,
	EaseIn,
	On,
	EaseOut
}
