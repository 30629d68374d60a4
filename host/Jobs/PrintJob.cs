// Job script: print.
static class PrintJob
{
	public static void Run()
	{
	}
}
