/*
 * Sends custom events through Unity Analytics. Each public method clears one shared static
 * dictionary, fills it with that event's parameters and sends it, logging an error when the result
 * is not Ok. Because the dictionary is shared, each call must finish before the next one starts
 * filling it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class GameAnalytics
{
	private static Dictionary<string, object> argumentDictionary = new Dictionary<string, object>(20);

	private static void SendCustomEvent(string eventName, Dictionary<string, object> dict)
	{
		AnalyticsResult analyticsResult = Analytics.CustomEvent(eventName, dict);
		// A result of 0 is AnalyticsResult.Ok; any other value, such as a throttled or disabled
		// result, is logged.
		if (analyticsResult != 0)
		{
			Debug.LogError($"[GameAnalytics] Unable to send custom event {eventName}: {analyticsResult}.");
		}
	}

	private static void ClearDictionary()
	{
		argumentDictionary.Clear();
	}

	private static void StoreInDictionary(string key, object value)
	{
		// Dictionary.Add throws on a repeated key, so each event method must store each key only
		// once between clears.
		argumentDictionary.Add(key, value);
	}

	public static void LevelLoad(ContainerContents level)
	{
		ClearDictionary();
		StoreInDictionary("level", ((Object)level).name);
		SendCustomEvent("LevelLoad", argumentDictionary);
	}

	public static void LevelFirstSolve(ContainerContents level, float solveTime, int energy, int runTime, string shorthand)
	{
		ClearDictionary();
		StoreInDictionary("level", ((Object)level).name);
		// Mathf.Round returns a float, so the value is sent as a whole-number float; for example,
		// 12.6 becomes 13.
		StoreInDictionary("solveTime", Mathf.Round(solveTime));
		StoreInDictionary("energy", energy);
		StoreInDictionary("runTime", runTime);
		StoreInDictionary("sol", shorthand);
		SendCustomEvent("LevelFirstSolve", argumentDictionary);
		// The same parameters are sent a second time under a per-level event name, "FirstSolve_"
		// plus the level name. The dictionary is rebuilt from scratch for that second event.
		ClearDictionary();
		StoreInDictionary("level", ((Object)level).name);
		StoreInDictionary("solveTime", Mathf.Round(solveTime));
		StoreInDictionary("energy", energy);
		StoreInDictionary("runTime", runTime);
		StoreInDictionary("sol", shorthand);
		SendCustomEvent("FirstSolve_" + ((Object)level).name, argumentDictionary);
	}

	public static void LevelSolutionAdjust(ContainerContents level, int energy, float runTime, string shorthand)
	{
		ClearDictionary();
		StoreInDictionary("level", ((Object)level).name);
		StoreInDictionary("energy", energy);
		// Here runTime arrives as a float and is rounded, whereas LevelFirstSolve takes it as an
		// int.
		StoreInDictionary("runTime", Mathf.Round(runTime));
		StoreInDictionary("sol", shorthand);
		SendCustomEvent("LevelSolutionAdjust", argumentDictionary);
	}

	public static void LanguageChange(string languageID)
	{
		ClearDictionary();
		StoreInDictionary("language", languageID);
		SendCustomEvent("LanguageChange", argumentDictionary);
	}

	public static void QuestionnaireIDZalbetor(string id)
	{
		ClearDictionary();
		StoreInDictionary("idzalbetor", id);
		SendCustomEvent("EnterQuestionnaireID", argumentDictionary);
	}
}
