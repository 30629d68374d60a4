/*
 * A ScriptableObject asset describing one buildable item: its prefab, icon, localization key,
 * build cost and printer listing. Whether it is built or printable is tracked in
 * ProcessorInventory under the prefab's object name.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Project/SolutionItemInfo", fileName = "New SolutionItemInfo")]
public class SolutionItemInfo : ScriptableObject, IPrintableObject
{
	public SolutionItem solutionItem;
	public Sprite icon;
	public string localizationKey;
	public bool hidden = false;
	public MaterialContent[] buildCost;
	public bool canBePrinted = true;
	public char shorthandIDChar = '0';

	/// <summary>
	/// Valid only when prefab, icon, key and cost array are all present and each cost entry is
	/// valid; an empty cost array passes.
	/// </summary>
	public bool IsValid()
	{
		if(solutionItem == null)
		{
			return false;
		}

		if(icon == null)
		{
			return false;
		}

		if(string.IsNullOrEmpty(localizationKey))
		{
			return false;
		}

		if(buildCost == null)
		{
			return false;
		}

		foreach(MaterialContent cost in buildCost)
		{
			if(!cost.IsValid())
			{
				return false;
			}
		}

		return true;
	}

	public GameObject GetPrintableGameObject()
	{
		return solutionItem.gameObject;
	}

	public Sprite GetIcon()
	{
		return icon;
	}

	public string GetLocalizationKeyForPrinter()
	{
		return localizationKey + "_header";
	}

	public void OnWasBuilt()
	{
		ProcessorInventory.AddBuiltProcessor(solutionItem.name);
	}

	/// <summary>
	/// Printable once unlocked and until the item has been built.
	/// </summary>
	public bool GetIsCurrentlyPrintable()
	{
		return ProcessorInventory.ProcessorIsUnlocked(solutionItem.name) && 
			!ProcessorInventory.ProcessorHasBeenBuilt(solutionItem.name);
	}
}
