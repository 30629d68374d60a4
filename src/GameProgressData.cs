/*
 * Holds the player's per-key progress entries in a list, each with a state of None, Unlocked or
 * Repaired. It also keeps a few standalone flags for the intro, hints, the survey and bridge
 * cutscene progress. Entries are found by a linear key search. AddProgressEntry creates missing
 * entries as Unlocked, and SetProgressState changes only entries that already exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;

public class GameProgressData
{
    public class GameProgressEntry
    {
        public GameProgressState state;
        public string key = string.Empty;
        public GameProgressEntry(string key, int value)
        {
            this.key = key;
        }
        public GameProgressEntry()
        {
        }
    }
    public enum GameProgressState
    {
        None = 0,
        Unlocked = 1,
        Repaired = 2
    }

    public List<GameProgressEntry> progressEntries = new List<GameProgressEntry>();

    // These values are not really saved elsewhere, so let's keep them here and not save them into the string/dictionary
    public bool introPlayed = false;
    public bool hintCargoBaySeen = false;
    public bool hintClickContainerSeen = false;

    public int bridgeCutsceneProgress = 0;

    public bool beforeSurveySeen = false;
    public bool afterSurveySeen = false;

    public bool HasProgress(string key)
    {
        return GetProgressEntry(key) != null;
    }

    public GameProgressState GetProgressState(string key)
    {
        GameProgressEntry entry = GetProgressEntry(key);
        // A missing key reads as None, the same as an entry that was never advanced.
        if (entry == null)
            return GameProgressState.None;
        return entry.state;
    }

    public void SetProgressState(string key, GameProgressState state)
    {
        GameProgressEntry entry = GetProgressEntry(key);
        // A missing entry is logged and left alone, so AddProgressEntry has to come first.
        if (entry == null)
        {
            Debug.LogError("[" + this + "] ProgressData not found. " + key);
            return;
        }
        entry.state = state;
    }

    public ReadOnlyCollection<GameProgressEntry> GetAllProgressEntries()
    {
        // Wraps the live list, so later additions show through, but callers cannot add or remove
        // entries through it.
        return new ReadOnlyCollection<GameProgressEntry>(progressEntries);
    }

    public GameProgressEntry AddProgressEntry(string key)
    {
        GameProgressEntry entry = GetProgressEntry(key);
        // New entries start Unlocked. An existing key is returned unchanged, so a second call
        // never resets a Repaired entry.
        if (entry == null)
        {
            entry = new GameProgressEntry(key, 0);
            progressEntries.Add(entry);
            entry.state = GameProgressState.Unlocked;
        }
        else
        {
            Debug.Log("[" + this + "] Progress already exists. Returning existing");
        }
        return entry;
    }

    public GameProgressEntry GetProgressEntry(string key)
    {
        foreach(GameProgressEntry entry in progressEntries)
        {
            // Equals is called on key, so a null key throws a NullReferenceException.
            if(key.Equals(entry.key))
            {
                return entry;
            }
        }
        return null;
    }
}
