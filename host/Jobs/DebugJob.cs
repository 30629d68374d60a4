// Job script: debug.
static class DebugJob
{
	public static void Run()
	{
	}
}
