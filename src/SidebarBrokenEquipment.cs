/*
 * Shows a header, a description and, only when the equipment is broken, a row of repair cost icons
 * cloned from a hidden template. BuildPanelFromCustomData first destroys the icons from the
 * previous build. It then clones the template once for each usable cost entry and tints each icon
 * by comparing the cost with the current inventory count. Entering and exiting only toggle the
 * panel's visibility.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SidebarBrokenEquipment : SidebarPanelCustom<SidebarBrokenEquipmentData>
{
	#region Variables
	[SerializeField] private Text header = default;
	[SerializeField] private Text description = default;

	[SerializeField] private SimpleResourceIcon resourceIconPrefab = default;
	[SerializeField] private GameObject groupRepair = default;

	/// <summary>
	/// Clones made by the last build. Each rebuild destroys and clears them so icons from an
	/// earlier item do not pile up.
	/// </summary>
	private List<SimpleResourceIcon> resourceCostIcons = new List<SimpleResourceIcon>();

	/// <summary>
	/// Tint for both the count text and the icon when the inventory holds less than the cost.
	/// </summary>
	public Color missingResourceColor;
	#endregion

	#region Setup
	public override void InitializePanel(SidebarMenu menuManager)
	{
		// The template stays hidden so it is never shown as a cost entry itself.
		resourceIconPrefab.gameObject.SetActive(false);
		gameObject.SetActive(false);
	}

	public override void OnPanelEnter()
	{
		gameObject.SetActive(true);
	}

	public override void OnPanelUpdate()
	{

	}

	public override void OnPanelExit()
	{
		gameObject.SetActive(false);
	}

	public override void BuildPanelFromCustomData(SidebarBrokenEquipmentData panelData)
	{
		if (panelData == null)
		{
			Debug.LogError("[" + this + "] Panel data was null!");
			return;
		}

		header.text = panelData.header;
		description.text = panelData.description;

		if (panelData.repairCost != null && panelData.repairCost != null)
		{
			foreach (SimpleResourceIcon icon in resourceCostIcons)
			{
				Destroy(icon.gameObject);
			}
			resourceCostIcons.Clear();

			// Re-hides the template before cloning so it cannot show up among the cost icons.
			resourceIconPrefab.gameObject.SetActive(false);
			if (panelData.isBroken)
			{
				groupRepair.gameObject.SetActive(true);

				foreach (MaterialContent content in panelData.repairCost)
				{
					if (content == null || content.resource == null)
					{
						Debug.LogWarning("[" + this + "] Missing resource! Ignoring.");
						continue;
					}

					int amount = content.amount;

					// Entries with a zero or negative amount get no icon.
					if (amount < 1)
					{
						Debug.LogWarning("[" + this + "] Repair cost was < 1. Ignoring.");
						continue;
					}

					SimpleResourceIcon icon = resourceIconPrefab.InstantiateUnderSameParent();
					icon.gameObject.SetActive(true);
					icon.icon.sprite = content.resource.icon;
					int inventoryCount = ResourceInventory.GetResourceCount(content.resource);
					// A cost of 3 with 5 in stock reads "3 (5)" in white, while a cost of 3 with 2
					// in stock reads "3 (2)" in the missing colour.
					icon.amountCounter.text = string.Format("{0} ({1})", amount, inventoryCount);

					if (inventoryCount >= amount)
					{
						icon.amountCounter.color = Color.white;
						icon.icon.color = Color.white;
					}
					else
					{
						icon.amountCounter.color = missingResourceColor;
						icon.icon.color = missingResourceColor;
					}

					resourceCostIcons.Add(icon);
				}
			}
			else
			{
				groupRepair.gameObject.SetActive(false);
			}
		}
	}
	#endregion
}
