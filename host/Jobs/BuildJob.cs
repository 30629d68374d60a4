// Job script: build.
static class BuildJob
{
	public static void Run()
	{
	}
}
