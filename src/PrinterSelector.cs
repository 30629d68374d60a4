/*
 * Printer project screen: on its first enable it creates one button per printable solution item
 * and one per ship component, mapping each button to its IPrintableObject, and on every enable it
 * shows only the ones currently printable. Clicking a button selects that printable and reveals
 * the select button. Selecting queues a print job on the injected Omnifacturer, marks the
 * printable built, saves, and moves to the PrinterBusy state. ReceiveDependencies must run before
 * the exit or select buttons are used.
 */
using LOST.OMNIFACTURER;
using System.Collections.Generic;
using ALTALIA.Save;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PrinterSelector : MonoBehaviour
{
	[SerializeField] private PrinterProjectButton projectButtonPrefabProcessor;
	[SerializeField] private PrinterProjectButton projectButtonPrefabShipComponent;

	[SerializeField] private Button exitButton;

	[SerializeField] private Text buildableHeader;
	[SerializeField] private Button selectButton;

	[SerializeField] private Text noProjectsText;

	[SerializeField] private RectTransform projectPanel;
	[SerializeField] private ScrollRect projectScrollRect;
	
	private GameStateManager stateManager;
	
	/// <summary>
	/// Buttons are created once per lifetime of this component; later enables only toggle their
	/// visibility.
	/// </summary>
	private bool built = false;

	private IPrintableObject selectedPrintable = null;

	/// <summary>
	/// Maps each project button to the printable it represents; UpdateSelector reads this map to
	/// decide which buttons to show.
	/// </summary>
	private Dictionary<PrinterProjectButton, IPrintableObject> buildButtons = new Dictionary<PrinterProjectButton, IPrintableObject>();

	private InGameUI gameUI;
	private Omnifacturer omnifacturer;

	[SimpleInject(DependencyHierarchyType.DefaultGame)]
	void ReceiveDependencies(GameStateManager stateManager, Omnifacturer omnifacturer, InGameUI gameUI)
	{
		this.stateManager = stateManager;
		this.omnifacturer = omnifacturer;
		this.gameUI = gameUI;
	}

	// Start is called before the first frame update
	void Start()
	{
		exitButton.onClick.AddListener(OnExitButtonClick);
		selectButton.onClick.AddListener(OnSelectButtonClick);
		// Only activated when selecting an item from the list
		selectButton.gameObject.SetActive(false);
	}
	
	private void OnEnable()
	{
		if (built == false)
		{
			BuildSelector();
		}

		UpdateSelector();

		// Hides the select button until the player picks a project again.
		ClearInfoPanel();
	}

	private void BuildSelector()
	{
		#region Build ProcessorButtons
		projectButtonPrefabProcessor.gameObject.SetActive(false);
		List<SolutionItemInfo> solutionItemInfos = SolutionBuilder.solutionItemInfos;

		for (int i = 0; i < solutionItemInfos.Count; i++)
		{
			SolutionItemInfo solutionItemInfo = solutionItemInfos[i];

			// Hidden items and items that cannot be printed get no button at all, unlike ship
			// components, which all get one and are filtered later by UpdateSelector.
			if (solutionItemInfo.hidden || !solutionItemInfo.canBePrinted) continue;

			PrinterProjectButton buildInstance = projectButtonPrefabProcessor.InstantiateUnderSameParent();
			buildInstance.name = "Button_" + solutionItemInfo.name;

			buildInstance.gameObject.SetActive(true);

			buildInstance.icon.sprite = solutionItemInfo.icon;
			// solutionItemInfo is a per-iteration local, so each listener selects its own item.
			buildInstance.button.onClick.AddListener(() => { UpdateInfoPanel(solutionItemInfo); });
			buildButtons.Add(buildInstance, solutionItemInfo);
		}
		#endregion

		#region Build ShipComponentButtons
		projectButtonPrefabShipComponent.gameObject.SetActive(false);
		IReadOnlyList<ShipComponent> allShipComponents = ShipComponentInventory.allShipComponents;

		for (int i = 0; i < allShipComponents.Count; i++)
		{
			ShipComponent shipComponent = allShipComponents[i];

			PrinterProjectButton buildInstance = projectButtonPrefabShipComponent.InstantiateUnderSameParent();
			buildInstance.name = "Button_" + shipComponent.name;

			buildInstance.gameObject.SetActive(true);

			buildInstance.icon.sprite = shipComponent.GetIcon();
			buildInstance.button.onClick.AddListener(() => { UpdateInfoPanel(shipComponent); });
			buildButtons.Add(buildInstance, shipComponent);
		}
		#endregion

		built = true;
	}

	private void UpdateSelector()
	{
		int buildableProjectsCount = 0;
		// 0 is the bottom of a vertical ScrollRect.
		projectScrollRect.verticalNormalizedPosition = 0f;
		foreach (KeyValuePair<PrinterProjectButton, IPrintableObject> buildButtonPair in buildButtons)
		{
			bool canBePrinted = buildButtonPair.Value.GetIsCurrentlyPrintable();
			buildButtonPair.Key.gameObject.SetActive(canBePrinted);
			if (canBePrinted)
				buildableProjectsCount++;
		}

		// When no project is printable, the list panel is replaced by the no-projects message.
		if (buildableProjectsCount <= 0)
		{
			noProjectsText.gameObject.SetActive(true);
			projectPanel.gameObject.SetActive(false);
		}
		else
		{
			noProjectsText.gameObject.SetActive(false);
			projectPanel.gameObject.SetActive(true);
		}
	}

	private void OnExitButtonClick()
	{
		gameUI.SetMode(InGameUI.InGameUIGroup.GameMain);

		stateManager.GoToPreviousState();
	}

	private void OnSelectButtonClick()
	{
		if(selectedPrintable == null)
		{
			Debug.LogError($"[{this}] Selected printable was null.");
			return;
		}

		// The print job gets the printable's game object, icon and localization key, with null
		// passed as the second argument.
		omnifacturer.AddPrintJob(new Omnifacturer.PrintJob(selectedPrintable.GetPrintableGameObject(), null, selectedPrintable.GetIcon(), selectedPrintable.GetLocalizationKeyForPrinter()));

		// Called after the job is queued and before the save, so the save includes the changes
		// OnWasBuilt makes.
		selectedPrintable.OnWasBuilt();

		GameSave.Save();

		gameUI.SetMode(InGameUI.InGameUIGroup.GameMain);
		stateManager.GoToState(GameStateManager.GameStateType.PrinterBusy);
	}
	
	private void ClearInfoPanel()
	{
		buildableHeader.text = string.Empty;
		selectButton.gameObject.SetActive(false);
	}

	private void UpdateInfoPanel(SolutionItemInfo infoItem)
	{
		selectedPrintable = infoItem;
		
		// Shown even for a null item, in which case the header is blank.
		selectButton.gameObject.SetActive(true);
		
		if (infoItem != null)
		{
			buildableHeader.text = I2.Loc.LocalizationManager.GetTranslation(infoItem.localizationKey + "_header");
		}
		else
		{
			buildableHeader.text = string.Empty;
		}
	}

	private void UpdateInfoPanel(ShipComponent shipComponent)
	{
		selectedPrintable = shipComponent;
		
		selectButton.gameObject.SetActive(true);
		
		if (shipComponent != null)
		{
			buildableHeader.text = shipComponent.LocalizedName;
		}
		else
		{
			buildableHeader.text = string.Empty;
		}
	}

	/// <summary>
	/// Returns true for a null array; otherwise it returns false at the first material whose
	/// inventory count is below its amount, so holding 3 of 5 required returns false without
	/// checking the rest.
	/// </summary>
	private bool PlayerHasGatheredAll(MaterialContent[] content)
	{
		if (content == null)
		{
			return true;
		}

		for (int i = 0; i < content.Length; i++)
		{
			MaterialContent requiredMaterial = content[i];
			if (ResourceInventory.GetResourceCount(requiredMaterial.resource) < requiredMaterial.amount)
			{
				return false;
			}
		}

		return true;
	}
}
