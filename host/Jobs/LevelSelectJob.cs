// Job script: level-select.
static class LevelSelectJob
{
	public static void Run()
	{
	}
}
