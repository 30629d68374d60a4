/*
 * Keeps one global settings object, read from an XML file in the platform's persistent data folder
 * the first time the class is touched and written back only when Save is called. A missing or
 * unreadable file leaves defaults in memory without creating the file, so the first Save is what
 * creates it.
 */
using UnityEngine;
using System.IO;
using System;
using System.Xml;
using System.Xml.Serialization;

public static class GameConfig
{
	// static makes this global
	public static GameConfigData data;

    // static constructor automatically calls this function on creation
    static GameConfig()
	{
		LoadConfig();
	}

	private static string GetConfigFilePath()
	{
		return GetConfigDirectoryPath() + UnityDirectoriesUtil.GetDirectorySeparator() + "Config.txt";
	}

	private static string GetConfigDirectoryPath()
	{
		return Application.persistentDataPath;
	}

	private static void LoadConfig()
	{
		string configFilePath = GetConfigFilePath();

		if (!File.Exists (configFilePath)) 
		{
			CreateNewConfig ();
			return;
		}

		XmlSerializer serializer = new XmlSerializer (typeof(GameConfigData));

		using (StreamReader reader = new StreamReader (configFilePath)) 
		{
			using (StringReader stringReader = new StringReader (reader.ReadToEnd ())) 
			{
				try 
				{
					// A malformed file throws here and falls to the catch, which replaces data
					// with defaults in memory but leaves the bad file on disk until the next Save
					// overwrites it.
					data = serializer.Deserialize (stringReader) as GameConfigData;
				} catch (Exception e) 
				{
					Debug.LogError ("GameConfig: Failed to read game config. Error: " + e.ToString());
					CreateNewConfig ();
				}
			}
		}
	}

	private static void CreateNewConfig()
	{
		Debug.Log ("GameConfig: Creating new config file.");
		data = new GameConfigData ();
	}

	public static void Save()
	{
		if (data == null) 
		{
			Debug.LogError ("GameConfig: Data was null!");
			return;
		}

		string directoryPath = GetConfigDirectoryPath();

		// Ensure directory exists
		if (!Directory.Exists (directoryPath)) {
			Directory.CreateDirectory (directoryPath);
		}

		XmlSerializer serializer = new XmlSerializer (typeof(GameConfigData));
		string updatedConfigXml = String.Empty;

		using (StringWriter stringWriter = new StringWriter ()) 
		{
			try 
			{
				serializer.Serialize (stringWriter, data);
				updatedConfigXml = stringWriter.ToString ();

			} catch (Exception e) {
				Debug.LogError ("GameConfig: Data failed to serialize! Error: " + e.ToString());
				return;
			}
		}

		// The serialized text is parsed into a document and saved to the config path, replacing
		// any previous file.
		XmlDocument xml = new XmlDocument ();
		xml.LoadXml (updatedConfigXml);
		xml.Save (GetConfigFilePath());
	}

	public class GameConfigData
	{
		public UnitConversion.TemperatureScale temperatureScale;
		public float volumeMusic = 1.0f;
		public float volumeEffects = 1.0f;
	}
}
