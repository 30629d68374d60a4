/*
 * Runs the game's state machine. Initialize fills a table with one state object per GameStateType,
 * GoToState switches the active state, and Unity's Update passes each frame on to the active
 * state's OnStateUpdate. Most states are built by DependencyInjection.ResolveConstructor for the
 * chosen hierarchy; the cutscene state is constructed directly with this manager. Initialize must
 * run before GoToState, otherwise the call only logs an error. One step of history is kept, and
 * GoToPreviousState returns to it.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class GameStateManager : MonoBehaviour {
	/// <summary>
	/// None (-1) is ignored by GoToState. Before any transition, both tracked type fields hold
	/// GameStart (0), the enum's default, so the first non-clearing transition records GameStart as
	/// the previous state.
	/// </summary>
	public enum GameStateType
	{
		None = -1,
		GameStart = 0,
		CargoBayMove,
		CargoBayPlace,
		SolutionTest,
		LevelSelect,
		SectionSelect,
		PrinterIdle,
		PrinterSelect,
		PrinterBusy,
		MemoSelectRepair,
		CutScene,
		ContainerPreview,
		AICore,
		Bridge
	}
	
	/// <summary>
	/// Base for every state. Subclasses keep the manager so their own callbacks can request
	/// transitions.
	/// </summary>
	public abstract class GameState
	{
		protected GameStateManager stateManager;

		public GameState(GameStateManager _stateManager) {
			this.stateManager = _stateManager;
		}

		public abstract void OnStateEnter ();

		public abstract void OnStateUpdate();

		public abstract void OnStateExit ();
	}
	
	/// <summary>
	/// Filled once by Initialize. A key mapped to null counts as a skipped state in GoToState.
	/// </summary>
	Dictionary<GameStateType, GameState> gameStates = new Dictionary<GameStateType, GameState>();
	GameState currentState;
	GameStateType currentStateType;

	bool initialized;

	public void Initialize(DependencyHierarchyType dependencyHierarchy = DependencyHierarchyType.DefaultGame)
	{
		// A second call returns here; without this guard, Dictionary.Add would throw on the
		// already present keys.
		if (initialized) return;
		initialized = true;

		gameStates.Add(GameStateType.GameStart, DependencyInjection.ResolveConstructor<StateGameStart>(dependencyHierarchy));
		gameStates.Add(GameStateType.CargoBayMove, DependencyInjection.ResolveConstructor<StateCargoBayMove>(dependencyHierarchy));
		gameStates.Add(GameStateType.CargoBayPlace, DependencyInjection.ResolveConstructor<StateCargoBayPlace>(dependencyHierarchy));
		gameStates.Add(GameStateType.SolutionTest, DependencyInjection.ResolveConstructor<StateSolutionTest>(dependencyHierarchy));
		gameStates.Add(GameStateType.LevelSelect, DependencyInjection.ResolveConstructor<StateLevelSelect>(dependencyHierarchy));
		gameStates.Add(GameStateType.SectionSelect, DependencyInjection.ResolveConstructor<StateSectionSelect>(dependencyHierarchy));

		gameStates.Add(GameStateType.PrinterIdle, DependencyInjection.ResolveConstructor<StatePrinterIdle>(dependencyHierarchy));
		gameStates.Add(GameStateType.PrinterSelect, DependencyInjection.ResolveConstructor<StatePrinterSelect>(dependencyHierarchy));
		gameStates.Add(GameStateType.PrinterBusy, DependencyInjection.ResolveConstructor<StatePrinterBusy>(dependencyHierarchy));

		gameStates.Add(GameStateType.MemoSelectRepair, DependencyInjection.ResolveConstructor<StateMemoSelectRepair>(dependencyHierarchy));

		gameStates.Add(GameStateType.ContainerPreview, DependencyInjection.ResolveConstructor<StateContainerPreview>(dependencyHierarchy));

		gameStates.Add(GameStateType.AICore, DependencyInjection.ResolveConstructor<StateAICore>(dependencyHierarchy));

		gameStates.Add(GameStateType.Bridge, DependencyInjection.ResolveConstructor<StateBridge>(dependencyHierarchy));

		// Built directly, not resolved, so it needs no injection attribute.
		gameStates.Add(GameStateType.CutScene, new StateCutscene(this));
	}

	/// <summary>
	/// Holds only one level of history. Going back overwrites it with the state being left, so
	/// repeated GoToPreviousState calls toggle between the same two states.
	/// </summary>
	private GameStateType previousStateType;
	public void GoToState(GameStateType newStateType, bool clearPreviousState = false)
	{
		// error handling
		if (!initialized)
		{
			Debug.LogError("[" + this + "] Game state manager was not yet initialized. Call Initialize first.");
			return;
		}

		// Returns silently, so GoToPreviousState does nothing after a transition made with
		// clearPreviousState.
		if (newStateType == GameStateType.None) { return; }

		if (!gameStates.ContainsKey(newStateType))
		{
			Debug.LogError("GameManager: No state named: " + newStateType.ToString());
			return;
		}

		GameState state = gameStates[newStateType];
		// States are compared by reference. Re-entering the active state is refused, so its exit
		// and enter callbacks do not run again.
		if (currentState == state)
		{
			Debug.LogWarning("GameManager: State already is " + newStateType + ". Ignoring state change.");
			return;
		}

		if (state == null) // It's possible to unset the state to null to skip it.
		{
			Debug.LogError("GameManager: New state would be null. Ignoring state change.");
			return;
		}
		// end error handling

		if (currentState != null)
		{
			// Exit runs before the fields change, so inside OnStateExit GetCurrentStateType still
			// reports the state being left.
			currentState.OnStateExit();
		}

		Debug.Log("GameManager: Transitioning to state: " + newStateType);
		currentState = state;
		if (clearPreviousState)
		{
			previousStateType = GameStateType.None;
		}
		else
		{
			previousStateType = currentStateType;
		}
		currentStateType = newStateType;

		if (currentState != null)
		{
			currentState.OnStateEnter();
		}
	}

	public void GoToPreviousState()
	{
		// Uses the default clearPreviousState of false, so the state being left becomes the new
		// previous state.
		GoToState(previousStateType);
	}

	void Update()
	{
		if (!initialized) return;

		if (currentState != null)
		{
			currentState.OnStateUpdate();
		}
	}

	public GameStateType GetCurrentStateType()
	{
		return currentStateType;
	}

	public GameStateType GetPreviousStateType()
	{
		return previousStateType;
	}
}
