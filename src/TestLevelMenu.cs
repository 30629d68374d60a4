/*
 * A debug menu drawn with immediate-mode GUI and shown or hidden by the ToggleDebug input. Its
 * buttons unlock every level in levelCollection, unlock every processor listed by SolutionBuilder,
 * or parse handyTestSolution's XML text and build it as a hint solution. Both unlock actions write
 * the save file afterwards.
 */
using UnityEngine;
using ALTALIA.Save;

public class TestLevelMenu : MonoBehaviour
{
	public LevelCollection levelCollection;
	public TextAsset handyTestSolution;
	private bool active;
	
    private void Update()
	{
		if (InputManager.GetButton(InputActionID.ToggleDebug))
		{
			active = !active;
		}
	}

	/// <summary>
	/// OnGUI can run several times per frame, but GUILayout.Button returns true only for the click
	/// event itself, so each action runs once per click.
	/// </summary>
	private void OnGUI()
	{
		if (!active)
		{
			return;
		}
		
		if (GUILayout.Button("Unlock all levels"))
		{
			DebugUnlockAllLevels();
		}

		if (GUILayout.Button("Unlock all Processors"))
		{
			DebugUnlockAllProcessors();
		}
		
		if (GUILayout.Button("Build handy test scene"))
		{
			if (handyTestSolution != null)
			{
				GameSolution solutionToBuild = SolutionBuilder.XMLToSolution(handyTestSolution.text);
				SolutionBuilder.BuildHintSolution(solutionToBuild);
			}
		}

		GUILayout.Space(30);

		if (GUILayout.Button("Close menu"))
		{
			active = false;
		}
	}
	
	public void DebugUnlockAllLevels()
	{
		if (levelCollection == null)
		{
			Debug.LogError("Level collection is null!");
			return;
		}

		int numLevelsUnlocked = 0;
		
		foreach (var level in levelCollection.levels)
		{
			// Null entries are skipped and not counted, so the logged number is the count of
			// levels actually flagged.
			if (level == null)
				continue;

			GameSave.data.AddLevelFlag(level.name, LevelFlags.Unlocked);
			numLevelsUnlocked++;
		}

		Debug.Log($"Unlocking {numLevelsUnlocked} levels. Storing save file.");
		GameSave.Save();
	}

	private void DebugUnlockAllProcessors()
	{
		foreach (var itemInfo in SolutionBuilder.solutionItemInfos)
		{
			if(itemInfo == null)
				continue;

			// Each processor is unlocked by the name of its solution item's GameObject.
			ProcessorInventory.UnlockProcessor(itemInfo.solutionItem.gameObject.name);
		}

		Debug.Log($"Unlocking  all processors.");

		GameSave.Save();
	}
}
