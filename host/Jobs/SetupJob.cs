// Job script: setup.
static class SetupJob
{
	public static void Run()
	{
	}
}
