// Job script: inspect.
static class InspectJob
{
	public static void Run()
	{
	}
}
