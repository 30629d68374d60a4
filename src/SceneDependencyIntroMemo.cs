/*
 * Binds five serialized scene objects into DependencyInjection under their own types when
 * GatherReferences runs.
 */
using UnityEngine;

public class SceneDependencyIntroMemo : SceneDependencyFinder
{
	[SerializeField]
	private SelectionManager selectionManager;
	[SerializeField]
	private InGameUI inGameUI;
	[SerializeField]
	private GameStateManager gameStateManager;
	[SerializeField]
	private SidebarMenu sidebarMenu;
	[SerializeField]
	private MemoInteractablePicker memoInteractableHighlighting;

	public override void GatherReferences()
	{
		DependencyInjection.BindReference<SelectionManager>(selectionManager);
		DependencyInjection.BindReference<InGameUI>(inGameUI);
		DependencyInjection.BindReference<GameStateManager>(gameStateManager);
		DependencyInjection.BindReference<SidebarMenu>(sidebarMenu);
		// The memoInteractableHighlighting field is bound under the MemoInteractablePicker type.
		DependencyInjection.BindReference<MemoInteractablePicker>(memoInteractableHighlighting);
	}
}
