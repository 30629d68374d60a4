// Job script: robot-intro.
static class RobotIntroJob
{
	public static void Run()
	{
	}
}
