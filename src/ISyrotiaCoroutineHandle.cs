/// <summary>
/// A routine started through SyrotiaCoroutines.
/// </summary>
public interface ISyrotiaCoroutineHandle
{
	bool Running { get; }

	void StopRoutine();
}
