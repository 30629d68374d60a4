/*
 * Turns a localization key into display text. The translation's numbered placeholders are colored,
 * then filled with any given values, then its double-bracket tags are expanded into localized text
 * plus a sprite. A missing key or translation returns an empty string and logs a message.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public static class UITextUtil
{
	static MatchEvaluator tagMatchEvaluator = new MatchEvaluator (StyleTag);

	// Use this method anyway you want. This is only to add some color specifications to the text and make it flexible enough to be used in all sorts of ways.
	// Tutorial UI and Effects could use the same template.
	public static string ParseUIText(string localizationKey)
	{
		// Passing null leaves the params array null, so string.Format is skipped and the colored
		// placeholders stay as literal text.
		return ParseUIText (localizationKey, null);
	}

	public static string ParseUIText (string localizationKey, params string[] variableStrings)
	{
		if (string.IsNullOrEmpty (localizationKey)) {
			Debug.LogError ("Empty or null localization key.");
			return string.Empty;
		}

		string unformatted = string.Empty;

		// Coloring before string.Format wraps each placeholder, so the substituted value comes out
		// colored: "Score {0}" with "12" becomes "Score <color=#00ffff>12</color>".
		if (I2.Loc.LocalizationManager.TryGetTranslation (localizationKey, out unformatted)) {
			unformatted = InsertColors (unformatted);

			if (variableStrings != null && variableStrings.Length > 0)
				unformatted = InsertVariables (unformatted, variableStrings);
			
			unformatted = InsertImageTags (unformatted);
			
			return unformatted;
		}

		Debug.LogWarning ("Returning empty string. Could not find localized content for key: " + localizationKey);
		return string.Empty;
	}

	public static string InsertColors (string unformatted)
	{
		string pattern = "({\\d+})";

		string formatted = Regex.Replace (unformatted, pattern, "<color=#00ffff>$1</color>");

		return formatted;
	}

	public static string InsertVariables (string unformatted, string[] variableStrings)
	{
		if (variableStrings != null && variableStrings.Length > 0)
			return string.Format (unformatted, variableStrings);
		else
			return unformatted;
	}

	public static string InsertImageTags (string unformatted)
	{
		string pattern = "(\\[{2}(\\w+)\\]{2})";

		string formatted = Regex.Replace (unformatted, pattern, tagMatchEvaluator);

		return formatted;
	}

	static string StyleTag (Match match)
	{
		string tag = match.Groups [2].Value;
		string localizationKey = "tag_" + tag;

		string replacementString;

		if (!I2.Loc.LocalizationManager.TryGetTranslation (localizationKey, out replacementString)) {
			replacementString = string.Empty;
			Debug.LogWarning ("Returning empty string. Could not localize tag:" + localizationKey);
		}

		// For [[coin]] this returns the translation of tag_coin, a space and <sprite name="coin">.
		// Without a translation, only the space and the sprite remain.
		return replacementString + " <sprite name=\"" + tag + "\">";
	}
}
