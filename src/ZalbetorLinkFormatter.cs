/*
 * Builds the pre-game and post-game survey links by appending query parameters. Both links carry
 * the analytics user id, and the post-game link also carries the finished level count and the
 * rounded total play time from the save data.
 */
using ALTALIA.Save;
using System;
using UnityEngine;
using UnityEngine.Analytics;

// Write player save data into survey links.
public static class ZalbetorLinkFormatter
{
    const string baseURLPreGame = "https://forms.survey.example/view.php?id=1001";
    const string baseURLPostGame = "https://forms.survey.example/view.php?id=1002";

    public static string GetBeforeSurveyLink()
    {
        return Uri.EscapeUriString(string.Format("{0}&userid={1}", baseURLPreGame, GetAnonymousPlayerID()));
    }

    public static string GetAfterSurveyLink()
    {
        // For example, user id abc, three finished levels and a play time of 125.6 give
        // baseURLPostGame&userid=abc&finlev=3&pltime=126. EscapeUriString keeps & and = as they
        // are, so the query stays intact.
        return Uri.EscapeUriString(string.Format("{0}&userid={1}&finlev={2}&pltime={3}",
            baseURLPostGame,
            GetAnonymousPlayerID(),
            GetFinishedLevelCount(),
            GetTotalPlayTime()));
    }

    static string GetAnonymousPlayerID()
    {
        return AnalyticsSessionInfo.userId;
    }

    static string GetUnlockedLevelCount()
    {
        int levelsUnlocked = 0;

        foreach (LevelSaveData item in GameSave.data.savedLevels)
        {
            if (item.HasFlag(LevelFlags.Unlocked))
                levelsUnlocked++;
        }

        // Override 0 to be 1 - players won't make available levels, the default starting level is "unlocked".
        if (levelsUnlocked < 1)
            levelsUnlocked = 1;

        return levelsUnlocked.ToString();
    }

    static string GetFinishedLevelCount()
    {
        int levelsFinished = 0;

        // Counts every saved level with the Finished flag; an empty list gives 0.
        foreach (LevelSaveData item in GameSave.data.savedLevels)
        {
            if (item.HasFlag(LevelFlags.Finished))
                levelsFinished++;
        }

        return levelsFinished.ToString();
    }

    static string GetTotalPlayTime()
    {
        return Mathf.Round(GameSave.data.meta.totalPlayTime).ToString();
    }
}
