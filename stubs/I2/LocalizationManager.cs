// Stand-in for I2 Localization's LocalizationManager (the plug-in's API, plain .NET implementation).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// Terms and languages come from the text asset "I2Languages" (Resources/I2Languages.csv), read at
	/// first use. The first row names the columns: "Key", then one column per language written as
	/// "Name [code]" (for example "English [en]"). Columns named "Type" or "Desc" are skipped. Each
	/// further row holds a term and its translations. The first language is the current one until
	/// another is chosen.
	/// </summary>
	public static class LocalizationManager
	{
		private class LanguageInfo
		{
			public string name;
			public string code;
			public int column;
		}

		private const string SourceAssetName = "I2Languages";

		private static bool initialized;
		private static List<LanguageInfo> languages = new List<LanguageInfo>();
		// Term -> one translation per language, in the order of the languages list.
		private static Dictionary<string, string[]> terms = new Dictionary<string, string[]>(StringComparer.Ordinal);
		private static int currentLanguageIndex = -1;

		public static string CurrentLanguageCode
		{
			get
			{
				Initialize();
				return currentLanguageIndex < 0 ? string.Empty : languages[currentLanguageIndex].code;
			}
			set
			{
				Initialize();
				// An unknown code leaves the current language as it is.
				int index = FindLanguageByCode(value, true);
				if (index < 0)
				{
					index = FindLanguageByCode(value, false);
				}
				if (index >= 0)
				{
					SetCurrentLanguageIndex(index);
				}
			}
		}

		/// <summary>
		/// The translation of term in the current language (or overrideLanguage), or null when the
		/// term is missing.
		/// </summary>
		public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null, bool allowLocalizedParameters = true)
		{
			string translation;
			TryGetTranslation(Term, out translation, FixForRTL, maxLineLengthForRTL, ignoreRTLnumbers, applyParameters, localParametersRoot, overrideLanguage, allowLocalizedParameters);
			return translation;
		}

		/// <summary>
		/// False, with a null translation, when the term is missing. An empty cell falls back to the
		/// first language's text, as the plug-in does by default.
		/// </summary>
		public static bool TryGetTranslation(string Term, out string Translation, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null, bool allowLocalizedParameters = true)
		{
			Translation = null;
			if (string.IsNullOrEmpty(Term))
			{
				return false;
			}
			Initialize();

			string[] row;
			if (!terms.TryGetValue(Term, out row))
			{
				return false;
			}

			int index = currentLanguageIndex;
			if (!string.IsNullOrEmpty(overrideLanguage))
			{
				int overrideIndex = FindLanguageByName(overrideLanguage);
				if (overrideIndex < 0)
				{
					overrideIndex = FindLanguageByCode(overrideLanguage, true);
				}
				if (overrideIndex >= 0)
				{
					index = overrideIndex;
				}
			}
			if (index < 0)
			{
				return false;
			}

			string text = row[index];
			if (string.IsNullOrEmpty(text))
			{
				text = null;
				for (int i = 0; i < row.Length; i++)
				{
					if (!string.IsNullOrEmpty(row[i]))
					{
						text = row[i];
						break;
					}
				}
			}
			if (text == null)
			{
				return false;
			}
			Translation = text;
			return true;
		}

		/// <summary>
		/// The name of the language with that code, or null. Without an exact match, "en-US" also
		/// finds "en" and the other way round.
		/// </summary>
		public static string GetLanguageFromCode(string Code, bool exactMatch = true)
		{
			Initialize();
			int index = FindLanguageByCode(Code, true);
			if (index < 0 && !exactMatch)
			{
				index = FindLanguageByCode(Code, false);
			}
			return index < 0 ? null : languages[index].name;
		}

		/// <summary>
		/// A new list on every call, in the file's column order, so callers may add to it.
		/// </summary>
		public static List<string> GetAllLanguages(bool SkipDisabled = true)
		{
			Initialize();
			List<string> result = new List<string>();
			foreach (LanguageInfo language in languages)
			{
				result.Add(language.name);
			}
			return result;
		}

		/// <summary>
		/// A new list on every call, in the same order as GetAllLanguages. Without regions, "en-US"
		/// is given as "en" and repeated codes are listed once.
		/// </summary>
		public static List<string> GetAllLanguagesCode(bool allowRegions = true, bool SkipDisabled = true)
		{
			Initialize();
			List<string> result = new List<string>();
			foreach (LanguageInfo language in languages)
			{
				string code = allowRegions ? language.code : BaseCode(language.code);
				if (!result.Contains(code))
				{
					result.Add(code);
				}
			}
			return result;
		}

		private static void SetCurrentLanguageIndex(int index)
		{
			currentLanguageIndex = index;
		}

		private static int FindLanguageByName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return -1;
			}
			for (int i = 0; i < languages.Count; i++)
			{
				if (string.Equals(languages[i].name, name, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		private static int FindLanguageByCode(string code, bool exactMatch)
		{
			if (string.IsNullOrEmpty(code))
			{
				return -1;
			}
			for (int i = 0; i < languages.Count; i++)
			{
				string candidate = languages[i].code;
				if (exactMatch)
				{
					if (string.Equals(candidate, code, StringComparison.OrdinalIgnoreCase))
					{
						return i;
					}
				}
				else if (string.Equals(BaseCode(candidate), BaseCode(code), StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		private static string BaseCode(string code)
		{
			if (string.IsNullOrEmpty(code))
			{
				return string.Empty;
			}
			int dash = code.IndexOfAny(new char[] { '-', '_' });
			return dash < 0 ? code : code.Substring(0, dash);
		}

		private static void Initialize()
		{
			if (initialized)
			{
				return;
			}
			initialized = true;

			TextAsset source = Resources.Load<TextAsset>(SourceAssetName);
			if (source == null)
			{
				Debug.LogError("[I2] Localization source '" + SourceAssetName + "' not found in Resources; no terms are available.");
				return;
			}
			Load(source.text);
			if (languages.Count > 0)
			{
				currentLanguageIndex = 0;
			}
		}

		private static void Load(string csv)
		{
			List<List<string>> rows = ParseCsv(csv ?? string.Empty);
			if (rows.Count == 0)
			{
				Debug.LogError("[I2] Localization source '" + SourceAssetName + "' is empty.");
				return;
			}

			List<string> header = rows[0];
			for (int column = 1; column < header.Count; column++)
			{
				string cell = header[column].Trim();
				if (cell.Length == 0 || cell == "Type" || cell == "Desc")
				{
					continue;
				}
				LanguageInfo language = new LanguageInfo();
				language.column = column;
				int open = cell.LastIndexOf('[');
				int close = cell.LastIndexOf(']');
				if (open >= 0 && close > open)
				{
					language.name = cell.Substring(0, open).Trim();
					language.code = cell.Substring(open + 1, close - open - 1).Trim();
				}
				else
				{
					language.name = cell;
					language.code = cell.ToLowerInvariant();
				}
				languages.Add(language);
			}

			for (int r = 1; r < rows.Count; r++)
			{
				List<string> row = rows[r];
				if (row.Count == 0)
				{
					continue;
				}
				string key = row[0].Trim();
				if (key.Length == 0)
				{
					continue;
				}
				string[] translations = new string[languages.Count];
				for (int l = 0; l < languages.Count; l++)
				{
					int column = languages[l].column;
					translations[l] = column < row.Count ? row[column] : string.Empty;
				}
				if (terms.ContainsKey(key))
				{
					Debug.LogWarning("[I2] Term '" + key + "' appears twice; the last row is used.");
				}
				terms[key] = translations;
			}
		}

		/// <summary>
		/// Comma-separated cells; a quoted cell may hold commas, line breaks and doubled quotes.
		/// Blank lines are skipped.
		/// </summary>
		private static List<List<string>> ParseCsv(string text)
		{
			List<List<string>> rows = new List<List<string>>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			bool rowHasContent = false;
			int i = 0;
			if (text.Length > 0 && text[0] == '\uFEFF')
			{
				i = 1;
			}
			for (; i < text.Length; i++)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"')
					{
						if (i + 1 < text.Length && text[i + 1] == '"')
						{
							cell.Append('"');
							i++;
						}
						else
						{
							quoted = false;
						}
					}
					else
					{
						cell.Append(c);
					}
					continue;
				}

				if (c == '"')
				{
					quoted = true;
					rowHasContent = true;
				}
				else if (c == ',')
				{
					row.Add(cell.ToString());
					cell.Length = 0;
					rowHasContent = true;
				}
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					{
						i++;
					}
					if (rowHasContent || cell.Length > 0)
					{
						row.Add(cell.ToString());
						rows.Add(row);
					}
					row = new List<string>();
					cell.Length = 0;
					rowHasContent = false;
				}
				else
				{
					cell.Append(c);
				}
			}
			if (rowHasContent || cell.Length > 0)
			{
				row.Add(cell.ToString());
				rows.Add(row);
			}
			return rows;
		}
	}
}
