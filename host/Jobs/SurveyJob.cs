// Job script: survey.
static class SurveyJob
{
	public static void Run()
	{
	}
}
