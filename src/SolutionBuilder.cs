/*
 * Builds, tracks, saves and reloads the items a player places for the current level. Each placed
 * SolutionItem owns a serializable blueprint holding a prefab id and tile coordinates.
 * SolutionBuilder creates items from blueprints under a shared root and records their blueprints
 * in the current GameSolution. It then walks the conveyor chain from the object named "EntryPoint"
 * so the items link to each other. Saving refreshes every live item's blueprint and writes the
 * solution as XML to a per-level file; loading reads that file and rebuilds it. CreateNewSolution
 * must run before items are created or built into the solution, since those paths use
 * currentSolution.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;


/// <summary>
/// Saved record of one placed item. itemID must equal a prefab's object name for
/// GetSolutionItemPrefab to find it on load, and x, y are tile coordinates. Subclasses add
/// item-specific fields and are picked up by SolutionItemBlueprintTypes so the XML serializer
/// accepts them.
/// </summary>
public class SolutionItemBlueprint
{
	public string itemID = string.Empty;
	public int x;
	public int y;

	/// <summary>
	/// The link to the live instance is not written to XML; it is set again whenever an item is
	/// created from the blueprint.
	/// </summary>
	[XmlIgnore]
	public SolutionItem item;
}


/// <summary>
/// Unity selects this object in the Scene view when one of its children is clicked.
/// </summary>
[SelectionBase]
public abstract class SolutionItem : MonoBehaviour
{	
	public SolutionItemInfo info;
	public SolutionFootprint footprint;

	/// <summary>
	/// Set by CreateSolutionItemFromBlueprint: true for hint items, which are built but kept out of
	/// the current solution.
	/// </summary>
	private bool partOfHint;

	public Sprite Icon
	{
		get
		{
			if (info != null)
			{
				return info.icon;
			}
			return null;
		}
	}

	public string LocalizationKey
	{
		get
		{
			if (info != null)
			{
				return info.localizationKey;
			}
			return string.Empty;
		}
	}

	public bool IsPartOfHint
	{
		get
		{
			return partOfHint;
		}
		set
		{
			partOfHint = value;
		}
	}

	/// <summary>
	/// GetBlueprint and GatherBlueprint refresh the saved data from the live item;
	/// RestoreFromBlueprint applies saved data back to it.
	/// </summary>
	public abstract SolutionItemBlueprint GetBlueprint();
	public abstract void GatherBlueprint();
	public abstract void RestoreFromBlueprint(SolutionItemBlueprint blueprint);
	public abstract void OnWasBuilt();
	public abstract string[] GetDescriptionTextVariables();
	public abstract string[] GetRelevantTags();
}

/// <summary>
/// Owns a blueprint of the concrete type T. The blueprint is created with new T() on first gather,
/// or replaced by the caller's object on restore. Overrides of OnGatherBlueprint and
/// OnRestoreFromBlueprint that skip the base call lose the tile coordinate and tile occupation
/// handling below.
/// </summary>
public abstract class SolutionItem<T> : SolutionItem where T : SolutionItemBlueprint, new()
{
	protected T blueprint;

	/// <summary>
	/// Gathers before returning, so the result matches the item's current position. The same object
	/// is returned on every call, which lets RemoveSolutionItem find it in the solution list by
	/// reference.
	/// </summary>
	public override SolutionItemBlueprint GetBlueprint()
	{
		GatherBlueprint();
		return blueprint;
	}

	public override void GatherBlueprint()
	{
		if (blueprint == null)
		{
			blueprint = new T();
		}

		OnGatherBlueprint();
	}


	protected virtual void OnGatherBlueprint()
	{
		// When no tile is returned, x and y keep their previous values, which are 0, 0 for a
		// freshly created blueprint.
		GameTile tile = SyrotiaSingletonExisting<TileManager>.use.GetTileForWorldPosition(transform.position, true);
		if (tile != null)
		{
			blueprint.x = tile.x;
			blueprint.y = tile.y;
		}
	}
	public override void RestoreFromBlueprint(SolutionItemBlueprint restoreBlueprint)
	{
		if (restoreBlueprint == null)
		{
			Debug.LogError("["+this+"] Blueprint is null!");
			return;
		}

		// The cast gives null when the blueprint belongs to a different subclass, for example one
		// whose itemID names a prefab of another item type.
		T info = restoreBlueprint as T;

		if (info == null)
		{
			Debug.LogError("["+this+"] Blueprint could not be converted to type "+typeof(T)+". An incorrect blueprint type was provided.");
			return;
		}

		// Keeps the caller's object itself rather than a copy, so later gathers write into the
		// same instance that the solution's list holds.
		blueprint = info;

		OnRestoreFromBlueprint();
	}
	protected virtual void OnRestoreFromBlueprint()
	{
		// Centers the item on the tile at the stored coordinates.
		GameTile tile = SyrotiaSingletonExisting<TileManager>.use.GetTileByCoords(blueprint.x, blueprint.y, false);
		transform.position = tile.worldCenterPosition;

		// if this object is placeable, mark tile occupation.
		PlaceableObject placeable = gameObject.GetComponentInChildren<PlaceableObject>();
		if(placeable != null)
		{
			// Every non-null tile under the footprint, measured from the anchor tile, is marked as
			// occupied by the first PlaceableObject found on the item or its children.
			GameTile[] occupiedTiles = SyrotiaSingletonExisting<TileManager>.use.GetTilesUnderFootprint(tile, footprint, true);
			foreach(GameTile occupiedTile in occupiedTiles)
			{
				if(occupiedTile != null)
				{
					occupiedTile.occupyingObject = placeable;
				}
			}
		}

	}
	/// <summary>
	/// Default for items whose description has no variables.
	/// </summary>
	public override string[] GetDescriptionTextVariables()
	{
		return null;
	}

}

public static class SolutionBuilder
{
	/// <summary>
	/// The solution being edited and saved; replaced by CreateNewSolution.
	/// </summary>
	private static GameSolution currentSolution = null;
	/// <summary>
	/// Cached result of GetEntryPoint.
	/// </summary>
	private static IConveyor entryPoint = null;

	private static Transform solutionRoot = null;
	private static Transform extraObjectRoot = null;
	/// <summary>
	/// New items start here, away from the tiles, until they are moved into place.
	/// </summary>
	private static readonly Vector3 standardPlaceLocation = new Vector3(9999, 9999, 9999);

	/// <summary>
	/// One file per level is kept in this folder, named after the level with a .txt extension.
	/// </summary>
	private static string defaultSolutionPath = (Application.persistentDataPath + UnityDirectoriesUtil.GetDirectorySeparator() + "Solutions");

	public static List<SolutionItem> solutionItemPrefabs = new List<SolutionItem>();
	public static List<SolutionItemInfo> solutionItemInfos = new List<SolutionItemInfo>();

	/// <summary>
	/// Runs once, before SolutionBuilder is first used. It loads every SolutionItemInfo asset under
	/// Resources/SolutionItemInfos and collects their prefabs. Infos without a prefab are logged
	/// and skipped, so the prefab list can be shorter than the info list.
	/// </summary>
	static SolutionBuilder()
	{
		solutionItemPrefabs.Clear();
		solutionItemInfos.Clear();
		solutionItemInfos.AddRange(Resources.LoadAll<SolutionItemInfo>("SolutionItemInfos"));
		foreach(SolutionItemInfo info in solutionItemInfos)
		{
			if(info.solutionItem == null)
			{
				Debug.LogError("[SolutionBuilder] Iteminfo "+info.name+" did not have a SolutionItem.");
				continue;
			}
			solutionItemPrefabs.Add(info.solutionItem);
		}

		Debug.Log("SolutionBuilder: Loaded "+solutionItemPrefabs.Count+" solution items.");
	}

	/// <summary>
	/// True when any blueprint in the current solution has a live item whose info key is
	/// "dissolver". Hint items are not in that list, so a dissolver that is only part of the hint
	/// does not count.
	/// </summary>
	public static bool SolutionContainsSolvent()
	{
		if(currentSolution != null && currentSolution.blueprints != null)
		{
			foreach(SolutionItemBlueprint blueprint in currentSolution.blueprints)
			{
				if(blueprint != null &&
					blueprint.item != null &&
					blueprint.item.info != null &&
					blueprint.item.info.localizationKey == "dissolver")
				{
					// found a solvent
					return true;
				}
			}
		}

		return false;
	}

	public static GameSolution CurrentSolution
	{
		get { return currentSolution; }
	}

	/// <summary>
	/// Created on demand and created again after ClearSolution has nulled it; every built item is
	/// parented here.
	/// </summary>
	public static Transform GetSolutionRoot()
	{
		if (solutionRoot == null)
		{
			solutionRoot = (new GameObject("SolutionRoot")).transform;
			solutionRoot.transform.position = Vector3.zero;
		}
		return solutionRoot;
	}

	/// <summary>
	/// Holds a level's extra objects so that ClearSolution removes them together with the solution.
	/// </summary>
	public static Transform GetExtraObjectRoot()
	{
		if(extraObjectRoot == null)
		{
			extraObjectRoot = (new GameObject("ExtraObjectRoot")).transform;
			extraObjectRoot.transform.position = Vector3.zero;
		}
		return extraObjectRoot;
	}
		
	/// <summary>
	/// Destroy is deferred until the end of the frame, so the fields are nulled right away. The
	/// next Get call then makes fresh roots instead of returning ones that are about to vanish.
	/// </summary>
	private static void ClearSolution()
	{
		UnityEngine.Object.Destroy(GetExtraObjectRoot().gameObject);
		UnityEngine.Object.Destroy(GetSolutionRoot().gameObject);

		extraObjectRoot = null;
		solutionRoot = null;
	}

	public static void CreateNewSolution()
	{
		ClearSolution();
		currentSolution = new GameSolution();
		Debug.Log("SolutionBuilder: Creating new solution.");
	}

	/// <summary>
	/// Hint items are built and linked like others, but they are not added to currentSolution, so
	/// they are neither saved nor counted.
	/// </summary>
	public static void BuildHintSolution(GameSolution solution)
	{
		BuildSolution(solution, false); 
	}
	/// <summary>
	/// All items are created before ParseSolution runs, so the walk from the entry point sees every
	/// item. With includeInSolution true, each blueprint is appended to currentSolution, which must
	/// already exist.
	/// </summary>
	public static void BuildSolution(GameSolution solution, bool includeInSolution = true)
	{
		// catch error.
		if (solution == null)
		{
			Debug.Log("Solution to load was null.");
			return;
		}

		foreach (SolutionItemBlueprint blueprint in solution.blueprints)
		{
			CreateSolutionItemFromBlueprint(blueprint, includeInSolution);
		}

		ParseSolution();
	}

	/// <summary>
	/// Linear search on the prefab's object name; the first match wins.
	/// </summary>
	private static SolutionItem GetSolutionItemPrefab(string id)
	{
		foreach (SolutionItem instance in solutionItemPrefabs)
		{
			if (instance.name == id)
			{
				return instance;
			}
		}
		Debug.LogError("SolutionBuilder: Could not retrieve SolutionItem named " + id);
		return null;
	}

	/// <summary>
	/// Creates an item placed during play, as opposed to one loaded from a blueprint. Its first
	/// blueprint is gathered while the item sits at the standard place location. itemID is taken
	/// from the prefab's name because Unity adds "(Clone)" to the name of an instantiated object.
	/// </summary>
	public static SolutionItem CreateNewSolutionItem(SolutionItem prefab)
	{
		if(prefab == null)
		{
			Debug.LogError("SolutionBuilder: Prefab to instantiate was null!");
			return null;
		}

		if(currentSolution == null)
		{
			Debug.LogError("SolutionBuilder: Current solution was null! Create new solution first.");
			return null;
		}

		SolutionItem instance = UnityEngine.Object.Instantiate<SolutionItem>(prefab);
		instance.transform.parent= GetSolutionRoot();

		instance.transform.position = standardPlaceLocation;

		SolutionItemBlueprint blueprint = instance.GetBlueprint();
		blueprint.itemID = prefab.name;
		blueprint.item = instance;
		currentSolution.blueprints.Add(blueprint);

		instance.OnWasBuilt();
		return instance;
	}

	/// <summary>
	/// Returns null for an unknown itemID, and the blueprint is then left out of the solution. The
	/// blueprint's item link is set before OnWasBuilt and RestoreFromBlueprint run. Restoring
	/// adopts this same blueprint object, so the item and the solution list share it.
	/// </summary>
	private static SolutionItem CreateSolutionItemFromBlueprint(SolutionItemBlueprint blueprint, bool includeInSolution)
	{

		SolutionItem instancePrefab = GetSolutionItemPrefab(blueprint.itemID);
		if (instancePrefab == null)
		{
			return null;
		}
		SolutionItem instance = UnityEngine.Object.Instantiate<SolutionItem>(instancePrefab);
		instance.transform.parent = GetSolutionRoot();
		blueprint.item = instance;
		if(includeInSolution)
		{
			currentSolution.blueprints.Add(blueprint);
			instance.IsPartOfHint = false;
		}
		else
		{
			instance.IsPartOfHint = true;
		}
		// let the item set itself in motion according to blueprint.
		instance.OnWasBuilt();

		// restore modifiable data
		instance.RestoreFromBlueprint(blueprint);
		return instance;
	}

	/// <summary>
	/// Only the blueprint entry is removed; the GameObject is left as it is. The Contains check
	/// relies on GetBlueprint returning the very object that was added to the list.
	/// </summary>
	public static void RemoveSolutionItem(SolutionItem instance)
	{
		if (instance == null)
		{
			Debug.LogError("SolutionBuilder: No SolutionItem passed!");
			return;
		}

		if(currentSolution == null)
		{
			Debug.LogError("SolutionBuilder: Current solution was null! Create new solution first.");
			return;
		}

		SolutionItemBlueprint blueprint = instance.GetBlueprint();
		if (currentSolution.blueprints.Contains(blueprint))
		{
			currentSolution.blueprints.Remove(blueprint);
		}
		else
		{
			Debug.LogError("SolutionBuilder: Solution item "+instance.gameObject.name+" was not in collection of blueprints!");
		}
	}

	/// <summary>
	/// Casting to UnityEngine.Object makes the null check use Unity's equality, under which a
	/// destroyed component counts as null.
	/// </summary>
	public static IConveyor GetEntryPoint()
	{
		// Found by object name once and cached; if it is missing, or was destroyed with its scene,
		// the search is repeated on each call.
		if(entryPoint as UnityEngine.Object == null)
		{
			GameObject entryPointObject = GameObject.Find("EntryPoint");
			if(entryPointObject != null)
			{
				entryPoint = entryPointObject.GetComponent<IConveyor>();
			}
		}
		return entryPoint;
	}

	/// <summary>
	/// Needs both a current solution and an entry point in the scene; otherwise it logs and does
	/// nothing.
	/// </summary>
	public static void ParseSolution()
	{
		if(currentSolution == null)
		{
			Debug.LogError("SolutionBuilder: Current solution was null! Cannot parse.");
			return;
		}

		IConveyor currentItem = GetEntryPoint();
		if(currentItem == null)
		{
			Debug.LogError("SolutionBuilder: Entry point was null! Cannot parse.");
			return;
		}

		ParseConveyor(currentItem);
	}

	/// <summary>
	/// Depth-first walk: LinkNextConveyors returns the conveyors after this one, and each is walked
	/// in turn. A branch ends when a null entry is reached.
	/// </summary>
	private static void ParseConveyor(IConveyor conveyor)
	{
		if(conveyor == null)
		{
			return; // done with this branch.
		}

		// parse each next conveyor.
		foreach (IConveyor next in conveyor.LinkNextConveyors())
		{
			ParseConveyor(next);
		}
	}

	/// <summary>
	/// Filled on first access and kept afterwards. It holds every type in the loaded assemblies
	/// that derives from SolutionItemBlueprint, with the base type appended. With two subclasses,
	/// for example, the array has three entries. The XML serializer is given these as extra types
	/// so derived blueprints in the list can be written and read.
	/// </summary>
	static Type[] solutionItemBlueprintTypes = null;
	public static Type[] SolutionItemBlueprintTypes
	{
		get
		{
			if (solutionItemBlueprintTypes == null)
			{
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();

				List<Type> types = new List<Type>();

				foreach (Assembly assembly in assemblies)
				{
					Type derivedType = typeof(SolutionItemBlueprint);
					types.AddRange(assembly.GetTypes()
						.Where(t => t != derivedType && derivedType.IsAssignableFrom(t)).ToList());
				}

				types.Add(typeof(SolutionItemBlueprint));

				solutionItemBlueprintTypes = types.ToArray();
			}

			return solutionItemBlueprintTypes;
		}
	}

	/// <summary>
	/// Refreshes each live item's blueprint so the saved coordinates match current positions.
	/// Returns an empty string when there is no solution, which SaveCurrentSolution treats as
	/// nothing to save.
	/// </summary>
	public static string CurrentSolutionToXML()
	{
		if (currentSolution == null)
		{
			return string.Empty;
		}

		foreach (SolutionItemBlueprint blueprint in currentSolution.blueprints)
		{
			if (blueprint.item != null)
			{
				// before saving, make sure blueprint is upt to date.
				blueprint.item.GatherBlueprint();
			}
		}

		return SolutionToXML(currentSolution);
	}

	/// <summary>
	/// Builds a serializer with the blueprint subtypes on each call.
	/// </summary>
	public static string SolutionToXML(GameSolution solution)
	{
		if (solution == null)
		{
			Debug.LogError("[SolutionBuilder] Solution was null!");
			return string.Empty;
		}

		using(StringWriter xmlWriter = new StringWriter())
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(GameSolution), SolutionItemBlueprintTypes);
			xmlSerializer.Serialize(xmlWriter, solution);

			return xmlWriter.ToString();
		}
	}

	/// <summary>
	/// Returns null after logging when the input is empty or parsing fails. BuildSolution then logs
	/// and builds nothing.
	/// </summary>
	public static GameSolution XMLToSolution(string xml)
	{
		if (string.IsNullOrEmpty(xml))
		{
			Debug.LogError("[SolutionBuilder] Xml string was null or empty!");
			return null;
		}
			

		using(StringReader xmlReader = new StringReader(xml))
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(GameSolution), SolutionItemBlueprintTypes);
			try
			{
				return xmlSerializer.Deserialize(xmlReader) as GameSolution;
			}
			catch (Exception e)
			{
				Debug.LogError(e.Message + Environment.NewLine + e.StackTrace);
			}
		}
		return null;
	}

	/// <summary>
	/// For a level named "Level1", the file is Solutions/Level1.txt under the persistent data path,
	/// and any earlier file there is overwritten. The folder is created before the level check, so
	/// it can exist even when nothing is saved.
	/// </summary>
	public static void SaveCurrentSolution()
	{
		string directoryPath = defaultSolutionPath;

		if (!Directory.Exists(directoryPath))
		{
			Directory.CreateDirectory(directoryPath);
			Debug.Log("[SOLUTION BUILDER] : Solution folder not found, creating one.");
		}


		ContainerContents level = SolutionRunner.GetCurrentLevel();

		if (level == null)
		{
			Debug.Log("[SOLUTION BUILDER] : Level was null. Not saving anything.");
			return;
		}
			
		directoryPath += UnityDirectoriesUtil.GetDirectorySeparator().ToString() + level.name.ToString() + ".txt";

		string solutionXML = CurrentSolutionToXML();
		if (string.IsNullOrEmpty(solutionXML))
		{
			Debug.Log("[SOLUTION BUILDER] : No solution was created. Not saving anything.");
			return;
		}

		Debug.Log("[SOLUTION BUILDER] : Storing solution.");
		XmlDocument resultXML = new XmlDocument();
		// Round-trips through XmlDocument so the file is written formatted.
		resultXML.LoadXml(solutionXML);
		resultXML.Save(directoryPath);
	}

	/// <summary>
	/// Deletes every file directly inside the solutions folder; subfolders and their contents are
	/// left alone.
	/// </summary>
	public static void DeleteAllSavedSolutions()
	{
		string directoryPath = defaultSolutionPath;

		if (!Directory.Exists(directoryPath))
		{
			Debug.Log("[DeleteAllSavedSolutions] Folder not found, nothing to delete");
			return;
		}

		directoryPath += UnityDirectoriesUtil.GetDirectorySeparator().ToString();

		string[] allFilesInDirectory = Directory.GetFiles(directoryPath);

		foreach (string file in allFilesInDirectory)
		{
			File.Delete(file);
		}
	}

	/// <summary>
	/// The file is chosen by the name of SolutionRunner's current level, which replaces the
	/// levelName argument. A missing folder is created and then holds no file, so the method
	/// returns early.
	/// </summary>
	public static void BuildSavedSolution(string levelName)
	{

		levelName = SolutionRunner.GetCurrentLevel().name.ToString();

		string directoryPath = defaultSolutionPath;
		GameSolution resultSolution = null;

		List<string> fileWithSolutionsToLoad = new List<string>();

		if (!Directory.Exists(directoryPath))
		{
			Directory.CreateDirectory(directoryPath);
			Debug.Log("[SOLUTION BUILDER] : Solution folder not found, creating one");
		}

		directoryPath += UnityDirectoriesUtil.GetDirectorySeparator().ToString();

		string levelPath = (directoryPath + levelName + ".txt");

		// A file matches only if its path is exactly equal to the path built from the folder, the
		// separator and the level name.
		string[] allFilesInDirectory = Directory.GetFiles(directoryPath);

		foreach (string file in allFilesInDirectory)
		{
			if (file == levelPath)
			{
				Debug.Log("[SOLUTION BUILDER] : Found a saved solution to load for level : " + levelName);
				fileWithSolutionsToLoad.Add(directoryPath + levelName + ".txt");
			}
		}

		if (fileWithSolutionsToLoad.Count == 0)
		{
			Debug.Log("[SOLUTION BUILDER] : No saved solution found for level : " + levelName);
			return;
		}
		else if (fileWithSolutionsToLoad.Count > 1)
		{
			Debug.LogWarning(string.Format("[SOLUTION BUILDER] : Found multiple possible saves for level {0}. Selecting first.", levelName));
		}

		{
			string foundSolution = fileWithSolutionsToLoad[0];

			Debug.Log("[SOLUTION BUILDER] : Loading saved solution for : " + levelName);

			// Reads the whole file and deserializes it. On failure it logs and returns without
			// building anything.
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(GameSolution), SolutionItemBlueprintTypes);
			using (StreamReader streamReader = new StreamReader(foundSolution))
			{
				using (StringReader xmlReader = new StringReader(streamReader.ReadToEnd()))
				{
					try
					{
						resultSolution = xmlSerializer.Deserialize(xmlReader) as GameSolution;
					}
					catch (Exception e)
					{
						Debug.LogError("[SOLUTION BUILDER] : Failed to load solution for : " + levelName + "Error: " + e.ToString());
						return;
					}
				}
			}
		}
		// Builds with includeInSolution true, so the loaded items join the current solution and
		// are saved again later.
		BuildSolution(resultSolution);
	}
}
