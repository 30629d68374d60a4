/*
 * Builds a feedback survey link by adding query parameters to baseURL, one per registered
 * variable. Each value comes from a provider that reads the build info or the save data. The
 * static constructor registers the variables in a fixed order, and GetSurveyMonkeyLink walks them
 * in that order. It skips and logs any variable that is null, has no provider, returns null, or
 * returns an empty value it does not allow. The finished link is escaped once with
 * Uri.EscapeUriString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALTALIA.Save;
using UnityEngine;

public static class SurveyMonkeyFeedback
{
    public const string baseURL = "https://www.surveymonkey.co.uk/r/SURVEY_ID";

    /// <summary>
    /// Pairs a query parameter id with a value provider; label is a readable name, and canBeEmpty
    /// lets an empty value still be sent.
    /// </summary>
    public class SurveyMonkeyVariable
    {
        public string id = string.Empty;
        public string label = string.Empty;
        public Func<string> valueProvider;
        public bool canBeEmpty = false;

        public SurveyMonkeyVariable(string id, string label, Func<string> valueProvider, bool canBeEmpty = false)
        {
            this.id = id;
            this.label = label;
            this.valueProvider = valueProvider;
            this.canBeEmpty = canBeEmpty;
        }
    }

    //! (!) IMPORTANT: Link variables id to variables names in the Survey Monkey URL
    static List<SurveyMonkeyVariable> variables;

    /// <summary>
    /// The order here is the order of the parameters in the link.
    /// </summary>
    static SurveyMonkeyFeedback()
    {
        variables = new List<SurveyMonkeyVariable>();
        variables.Clear();

        variables.Add(new SurveyMonkeyVariable("bld_v", "Game build version", GetGameVersion));
        variables.Add(new SurveyMonkeyVariable("bld_d", "Game build date", GetGameDate));
        variables.Add(new SurveyMonkeyVariable("playtime", "Total time played", GetTotalPlayTime));
        variables.Add(new SurveyMonkeyVariable("lvl_unlock", "Levels unlocked", GetUnlockedLevelCount));
        variables.Add(new SurveyMonkeyVariable("lvl_finish", "Levels finished", GetFinishedLevelCount));
    }

    public static string GetSurveyMonkeyLink()
    {
        StringBuilder newUrl = new StringBuilder(baseURL);

        for (int i = 0; i < variables.Count; i++)
        {
            SurveyMonkeyVariable variable = variables[i];

            if (variable == null)
            {
                Debug.LogError("[Feedback] Variable was null!");
                continue;
            }
            if (variable.valueProvider == null)
            {
                Debug.LogError("[Feedback] Variable provided was null! Variable id: " + variable.id);
                continue;
            }

            string variableReturnedString = variable.valueProvider();

            if (variableReturnedString == null)
            {
                Debug.LogError("[Feedback] Returned string was null! Variable id: " + variable.id);
                continue;
            }

            if ((string.IsNullOrEmpty(variableReturnedString) && !variable.canBeEmpty))
            {
                Debug.LogError("[Feedback] Returned string was empty but is not allowed ! Variable id: " + variable.id);
                continue;
            }

            // The separator follows the list index, so only the entry at index 0 gets '?' and
            // every other added entry gets '&'; e.g. with all five present the link ends in
            // ?bld_v=..&bld_d=..&playtime=..&lvl_unlock=..&lvl_finish=..
            if (i <= 0)
            {
                newUrl.Append("?");
            }
            else
            {
                newUrl.Append("&");
            }
            newUrl.Append(variable.id);
            newUrl.Append("=");
            newUrl.Append(variableReturnedString);
        }

        // Values are not encoded one by one; escaping is applied to the whole string.
        string escapedURL = Uri.EscapeUriString(newUrl.ToString());
        return escapedURL;
    }

    //! n. Game build version
    static string GetGameVersion()
    {
        return CurrentBundleVersion.version;
    }

    static string GetGameDate()
    {
        // Slashes in the date become dashes, e.g. a date written a/b/c is sent as a-b-c.
        return CurrentBundleVersion.date.Replace('/', '-');
    }

    static string GetUnlockedLevelCount()
    {
        int haveUnlocked = 0;

        foreach (var currentLevel in GameSave.data.savedLevels)
        {
            if (currentLevel.HasFlag(LevelFlags.Unlocked))
            {
                haveUnlocked++;
            }
        }

        // Reports at least 1 even when no saved level has the Unlocked flag.
        if (haveUnlocked < 1)
        {
            haveUnlocked = 1;
        }

        return haveUnlocked.ToString();
    }

    static string GetFinishedLevelCount()
    {
        int timesResultPerfect = 0;

        foreach (var currentLevel in GameSave.data.savedLevels)
        {
            if (currentLevel.HasFlag(LevelFlags.Finished))
            {
                timesResultPerfect++;
            }
        }

        return timesResultPerfect.ToString();
    }

    //! n. Total play time
    static string GetTotalPlayTime()
    {
        // Rounded to the nearest whole number before formatting, e.g. 3599.6 becomes 3600.
        return Mathf.Round(GameSave.data.meta.totalPlayTime).ToString();
    }
}
