// Job script: options.
static class OptionsJob
{
	public static void Run()
	{
	}
}
