// Job script: repair.
static class RepairJob
{
	public static void Run()
	{
	}
}
