/*
 * Keeps a count per processor id in the saved game's builtProcessors list, always using the first
 * entry whose id matches. On first use, the static constructor raises the conveyor and receptor
 * counts to at least ten each. An entry with amount 0 means the id is unlocked but not built, so
 * an id can be unlocked without being built. The two query methods filter the builder's item list
 * by matching each item's name against these entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALTALIA.Save;
using UnityEngine;

/// <summary>
/// Temporary tutorial solution to simple set processors for the debug tutorial solution menu.
/// </summary>
public static class ProcessorInventory
{
	private static string conveyorID = "Conveyor";

	private const int minConveyorCount = 10;

	private static string receptorID = "Receptor";
	
	private const int minReceptorCount = 10;
	#region data containers
	[Serializable]
	public class ProcessorInventoryEntry
	{
		public string id = String.Empty;
		public int amount = 0;
	}
	#endregion
    /// <summary>
    /// Data structures must not be editet here.
    /// </summary>
	static ProcessorInventory()
	{
		int conveyorCount = GetBuiltProcessorCount(conveyorID);
		if(conveyorCount < minConveyorCount)
		{
			// Adds only the shortfall: a saved count of 3 gains 7, which brings it to 10.
			AddBuiltProcessor(conveyorID, minConveyorCount - conveyorCount);
		}
		int receptorCount = GetBuiltProcessorCount(receptorID);
		if (receptorCount < minReceptorCount)
		{
			AddBuiltProcessor(receptorID, minReceptorCount - receptorCount);
		}
	}

	public static void AddBuiltProcessor(string id)
	{
		AddBuiltProcessor(id, 1);
	}

	public static void AddBuiltProcessor(string id, int amount)
	{
		// Counts can only grow here, since zero and negative amounts are rejected.
		if(amount < 1)
		{
			Debug.LogError("[ProcessorInventory] Amount to add can't be smaller than 1!");
			return;
		}
		ProcessorInventoryEntry info = null;
		foreach(ProcessorInventoryEntry entry in GameSave.data.builtProcessors)
		{
			if(entry.id == id)
			{
				info = entry;
				break;
			}
		}
		// A new entry starts at amount 0 and then receives the requested amount below.
		if(info == null)
		{
			info = new ProcessorInventoryEntry();
			info.id = id;
			GameSave.data.builtProcessors.Add(info);
		}
		info.amount += amount;
	}

	public static int GetBuiltProcessorCount(string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			Debug.LogError("[ProcessorInventory] ID was null or empty. Returning 0.");
			return 0;
		}
		foreach (ProcessorInventoryEntry entry in GameSave.data.builtProcessors)
		{
			if (entry.id == id)
			{
				return entry.amount;
			}
		}
		// An id with no entry counts as never built.
		return 0;
	}

	public static bool ProcessorHasBeenBuilt(string id)
	{
		return GetBuiltProcessorCount(id) > 0;
	}

	public static bool ProcessorIsUnlocked(string id)
	{
		foreach (ProcessorInventoryEntry entry in GameSave.data.builtProcessors)
		{
			if (entry.id == id)
			{
				// This returns true even when the amount is 0, which is what separates unlocked
				// from built.
				return true;
			}
		}
		return false;
	}

	public static void UnlockProcessor(string id)
	{
		foreach (ProcessorInventoryEntry entry in GameSave.data.builtProcessors)
		{
			if (entry.id == id)
			{
				// An existing entry keeps its amount, so unlocking never resets a built count.
				return;
			}
		}
		ProcessorInventoryEntry info = new ProcessorInventoryEntry();
		info.id = id;
		info.amount = 0;
		GameSave.data.builtProcessors.Add(info);
	}

	public static IEnumerable<SolutionItemInfo> GetAllBuiltProcessors()
	{
		return SolutionBuilder.solutionItemInfos.Where((SolutionItemInfo info) =>
		{
			// Where is deferred, so these checks run only when the result is enumerated.
			return ProcessorHasBeenBuilt(info.solutionItem.name);
		});
	}

	public static IEnumerable<SolutionItemInfo> GetAllUnlockedProcessors()
	{
		return SolutionBuilder.solutionItemInfos.Where((SolutionItemInfo info) =>
		{
			return ProcessorIsUnlocked(info.solutionItem.name);
		});
	}
}
