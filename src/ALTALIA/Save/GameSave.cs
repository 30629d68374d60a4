/*
 * Keeps one shared GameSaveData in memory and mirrors it to an XML file named Save.txt under
 * Application.persistentDataPath. The static constructor runs Load on first use of the class, so
 * data is filled before any caller reads it. A missing file, or one that fails to deserialize,
 * gives fresh defaults instead. Save stamps build info and accumulated play time into meta,
 * serializes to a string, then writes the file. Reset swaps in defaults and saves at once.
 */
using System.Xml; 
using System.Xml.Serialization; 
using System.IO;
using UnityEngine;

namespace ALTALIA.Save
{
	public static class GameSave
	{
		public static GameSaveData data;

		/// <summary>
		/// Unscaled time of the previous save. Starting at 0 means the first save counts all time
		/// since startup: saves at 120 s and 300 s add 120 and then 180.
		/// </summary>
		static float lastSaveTime = 0;

		static GameSave()
		{
			Load ();
		}

		static string GetConfigFilePath()
		{
			return GetConfigDirectoryPath() + UnityDirectoriesUtil.GetDirectorySeparator() + "Save.txt";
		}

		static string GetConfigDirectoryPath()
		{
			return Application.persistentDataPath;
		}

		static void Load ()
		{
			Debug.Log ("GameSave: Loading save file.");

			string filePath = GetConfigFilePath();

			if (!File.Exists (filePath))
			{
				CreateNew ();
				return;
			}

			XmlSerializer serializer = new XmlSerializer(typeof(GameSaveData)); 

			using(StreamReader stream = new StreamReader(filePath)) 
			{
				using(StringReader reader = new StringReader(stream.ReadToEnd())) 
				{ 
					try
					{
						XmlReaderSettings settings = new XmlReaderSettings ();
						// Prohibiting DTDs and dropping the resolver stops the reader from
						// processing document type definitions or fetching external resources.
						settings.DtdProcessing = DtdProcessing.Prohibit;
						settings.XmlResolver = null;

						data = serializer.Deserialize (XmlReader.Create (reader, settings)) as GameSaveData;
					}
					catch(System.Exception ex)
					{
						Debug.LogError ("GameSave: Failed to read game save. Error: " + ex.ToString ());
						CreateNew ();
					}
				} 
			}
		}

		static void CreateNew()
		{
			Debug.Log ("GameSave: Creating new save file.");

			data = new GameSaveData ();
		}

		public static void Reset()
		{
			CreateNew ();
			Save ();
		}

		public static void Save()
		{
			Debug.Log ("GameSave: Storing save file.");

			if (data == null)
			{
				Debug.LogError ("GameSave: Data was null!");
				return;
			}

			data.meta.buildVersion = CurrentBundleVersion.version;
			data.meta.buildDate = CurrentBundleVersion.date;
			data.meta.totalPlayTime += (Time.unscaledTime - lastSaveTime);
			lastSaveTime = Time.unscaledTime;

			string directoryPath = GetConfigDirectoryPath();

			if (!Directory.Exists (directoryPath))
				Directory.CreateDirectory (directoryPath);
			
			XmlSerializer serializer = new XmlSerializer(typeof(GameSaveData)); 

			string serializedString = string.Empty;

			using (StringWriter writer = new StringWriter()) 
			{
				try
				{
					serializer.Serialize (writer, data);
					serializedString = writer.ToString ();
				}
				catch (System.Exception ex) 
				{
					Debug.LogError ("GameSave: Data failed to serialize! Error: " + ex.ToString ());
					return;
				}
			}

			XmlDocument doc = new XmlDocument();
			doc.LoadXml (serializedString);
			doc.Save(GetConfigFilePath());
		}
	}
}
