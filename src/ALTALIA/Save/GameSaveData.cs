/*
 * Defines the XML-serialized save tree: game-wide fields, a list of per-level records keyed by
 * levelID, and metadata about the build and play time. Public fields and parameterless
 * constructors let XmlSerializer rebuild it. Level lookups scan savedLevels linearly. The flag
 * helpers add or clear bits on a level's record, creating the record first when none exists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALTALIA.Save
{
	public class GameSaveData
	{
		#region Data
		
		public SaveMetaData meta = new SaveMetaData();

		public string playerName = "CosmiClean OS";

		public List<LevelSaveData> savedLevels = new List<LevelSaveData> ();

		public List<string> pingLevelIDs = new List<string> ();

		public List<ProcessorInventory.ProcessorInventoryEntry> builtProcessors = new List<ProcessorInventory.ProcessorInventoryEntry> ();
		public List<ResourceInventory.ResourceInventoryEntry> storedResources = new List<ResourceInventory.ResourceInventoryEntry> ();
		public GameProgressData gameProgressData = new GameProgressData ();

		#endregion

		#region Methods

		/// <summary>
		/// Returns the first non-null entry whose levelID matches, so a duplicate later in the list
		/// is never reached. With createIfMissing it appends a new record instead of returning
		/// null.
		/// </summary>
		public LevelSaveData GetLevelSaveData (string levelID, bool createIfMissing = false)
		{
			foreach (LevelSaveData levelSaveData in savedLevels) 
			{
				if (levelSaveData != null && levelSaveData.levelID == levelID)
					return levelSaveData;
			}

			if (createIfMissing) 
			{
				LevelSaveData newLevelSaveData = new LevelSaveData (levelID);
				savedLevels.Add (newLevelSaveData);

				return newLevelSaveData;
			}

			return null;
		}

		public void AddLevelFlag(string levelID, LevelFlags state)
		{
			LevelSaveData levelSaveData = GetLevelSaveData (levelID);

			if (levelSaveData == null)
			{
				levelSaveData = new LevelSaveData (levelID);
				savedLevels.Add (levelSaveData);
			}

			levelSaveData.levelFlags = levelSaveData.levelFlags | state;

			Debug.Log (string.Format ("GameSave: Adding flag {0} to level {1}.", state.ToString(), levelID));
		}

		/// <summary>
		/// Creates a record even when removing, so clearing a flag on an unknown level still leaves
		/// an entry. If levelFlags holds bits 1 and 4, removing 4 leaves 1.
		/// </summary>
		public void RemoveLevelFlag(string levelID, LevelFlags state)
		{
			LevelSaveData levelSaveData = GetLevelSaveData (levelID);

			if (levelSaveData == null)
			{
				levelSaveData = new LevelSaveData (levelID);
				savedLevels.Add (levelSaveData);
			}

			levelSaveData.levelFlags = levelSaveData.levelFlags & ~state;

			Debug.Log (string.Format ("GameSave: Removing flag {0} from level {1}.", state.ToString(), levelID));
		}

		#endregion
	}

	public class LevelSaveData
	{
		#region Data

		public string levelID = string.Empty;

		public int recordEnergy = -1;
		public int recordTime = -1;

		public LevelFlags levelFlags;

		#endregion

		#region Methods

		public LevelSaveData() { }

		public LevelSaveData (string levelID)
		{
			this.levelID = levelID;
		}

		/// <summary>
		/// True only when every bit of flag is set, so a zero flag always passes.
		/// </summary>
		public bool HasFlag (LevelFlags flag)
		{
			return (levelFlags & flag) == flag;
		}

		#endregion
	}

	public class SaveMetaData 
	{
		#region Data

		public string buildVersion = "0";

		public string buildDate = "0";

		public float totalPlayTime = 0;

		#endregion
	}
}
