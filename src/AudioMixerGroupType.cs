/// <summary>
/// Groups of the main audio mixer; each has a matching volume parameter.
/// </summary>
public enum AudioMixerGroupType
{
	None,
	Master,
	Music,
	Effects
}
