/// <summary>
/// Equipment the Memo robot can repair.
/// </summary>
public interface IMemoRepairTarget : IMemoInteractable
{
	bool IsBroken { get; }

	void SetBroken(bool broken);
}
