/*
 * Checks that the game state manager, initialized for the memo intro hierarchy with its UI and
 * selection manager bound as references, enters SectionSelect and switches the UI to that group.
 * It also checks that a request for a state the hierarchy does not provide is refused and logged,
 * and that the current state stays as it was.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class GameStateTests
{
	/// <summary>
	/// Adds a handler that appends every logged message to the returned list. The handler is never
	/// removed, so the list keeps collecting messages logged later in the process.
	/// </summary>
	static List<string> CaptureLog()
	{
		List<string> lines = new List<string>();
		Application.logMessageReceived += (message, stack, type) => lines.Add(message);
		return lines;
	}

	[Fact]
	public void StatesAreBuiltFromBoundReferencesAndOtherHierarchiesAreSkipped()
	{
		Player.Reset();
		DependencyInjection.Initialize();
		GameStateManager manager = new GameObject("GameStateManager").AddComponent<GameStateManager>();
		InGameUI ui = Object.Instantiate(UiPrefab.Get()).GetComponent<InGameUI>();
		SelectionManager selection = new GameObject("SelectionManager").AddComponent<SelectionManager>();
		// All three components are bound before Initialize, so the manager can resolve them while
		// it builds its states.
		DependencyInjection.BindReference(manager);
		DependencyInjection.BindReference(ui);
		DependencyInjection.BindReference(selection);
		// Capture starts here, so only messages from Initialize onward are in the list.
		List<string> log = CaptureLog();

		manager.Initialize(DependencyHierarchyType.MemoIntro);
		manager.GoToState(GameStateManager.GameStateType.SectionSelect);
		Assert.Equal(GameStateManager.GameStateType.SectionSelect, manager.GetCurrentStateType());
		Assert.Equal(InGameUI.InGameUIGroup.SectionSelect, ui.GetMode());

		// The Bridge state is injected only for the default game, so the intro hierarchy skips it.
		manager.GoToState(GameStateManager.GameStateType.Bridge);
		Assert.Equal(GameStateManager.GameStateType.SectionSelect, manager.GetCurrentStateType());
		Assert.Contains("GameManager: New state would be null. Ignoring state change.", log);
	}
}
