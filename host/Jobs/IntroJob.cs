// Job script: intro.
static class IntroJob
{
	public static void Run()
	{
	}
}
