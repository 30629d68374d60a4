/*
 * Collects accepted text messages in one static list, resolving keys through I2 Localization, and
 * hands each to the onMessageAdded subscriber.
 */
using System.Collections.Generic;
using UnityEngine;

public class AILog
{
    public static System.Action<string> onMessageAdded = null;

    static List<string> messages = new List<string>();

    public static void AddMessageFromKey(string key)
    {
        AddMessage(I2.Loc.LocalizationManager.GetTranslation(key));
    }

    public static void AddMessage(string text)
    {
        // Empty text, including an empty translation, is dropped before it is stored or passed to
        // the subscriber.
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogError("Message to add was null or empty.");
            return;
        }

        messages.Add(text);
        if (onMessageAdded != null)
            onMessageAdded(text);
    }
}
