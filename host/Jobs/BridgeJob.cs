// Job script: bridge.
static class BridgeJob
{
	public static void Run()
	{
	}
}
