// Job script: run.
static class RunJob
{
	public static void Run()
	{
	}
}
