using UnityEngine;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////////////////////////
// Tiny State Machine
///////////////////////////////////////////////////////////////////////////////////////////////////

public class SyrotiaTinyStateMachine : MonoBehaviour
{
	/// <summary>
	/// Keys are caller-chosen ints. A key may map to null, and Switch and Update then skip the
	/// callbacks.
	/// </summary>
	private Dictionary<int, TinyState> stateDict = new Dictionary<int, TinyState>();

	private TinyState currentState;
	private int currentStateKey = TinyStateNames.NONE;
	
	/// <summary>
	/// When true, the Update frame right after each state change skips the state's update callback.
	/// </summary>
	public bool skipFirstUpdateAfterChange = false;
	
	//skip this update
	private bool skipThisUpdate = false;
	
	public void SetupLocal()
	{
	}
	
	public void SetupGlobal()
	{
	}
	
	//makes sure this is set up correctly within itself during it's awake phase
	protected void Awake()
	{
		SetupLocal();	
	}
	
	//makes sure this is set up correctly within the object graph (after all things have awoken)
	protected void Start()
	{
		SetupGlobal();
	}
	
	/// <summary>
	/// Each call adds a new component, even if the object already has one.
	/// </summary>
	public static SyrotiaTinyStateMachine AttachTo(GameObject go)
	{
		return go.AddComponent<SyrotiaTinyStateMachine>();
	}
	
	///////////////////////////////////////////
	// STATE METHODS
	///////////////////////////////////////////
	
	protected void Update()
	{
		// A pending skip is honoured only while skipFirstUpdateAfterChange is still true.
		if(skipFirstUpdateAfterChange && skipThisUpdate)
		{
			skipThisUpdate = false;
			return;
		}
		
		if(currentState != null)
		{
			currentState.DoStateUpdate();	
		}	
	}

	public bool AddState(int stateKey, TinyState stateObj, bool overrideExisting = false)
	{
		if(stateDict.ContainsKey(stateKey))
		{
			if(overrideExisting)
			{
				// Replacing the current key's object leaves currentState on the old object until
				// another key is switched to, because Switch ignores the same key.
				stateDict[stateKey] = stateObj;
				return true;
			}

			return false;
		}

		stateDict.Add(stateKey, stateObj);
		return true;
	}
	
	public void RemoveState(int stateKey)
	{
		if(stateDict.ContainsKey(stateKey))
		{
			// Removing the current key does not stop currentState from running.
			stateDict.Remove(stateKey);
		}
	}
	
	/// <summary>
	/// Determines whether this instance contains the specified state key.
	/// </summary>
	/// <param name="stateKey">State key.</param>
	public bool ContainsState(int stateKey)
	{
		return stateDict.ContainsKey(stateKey);	
	}
	
	/// <summary>
	/// Gets the current state.
	/// </summary>
	/// <returns>The current state.</returns>
	public int GetCurrentState()
	{
		return currentStateKey;
	}
	
	/// <summary>
	/// Changes the state.
	/// </summary>
	/// <returns><c>true</c>, if state was changed, <c>false</c> otherwise.</returns>
	/// <param name="s">S.</param>
	public bool ChangeState(int s)
	{
		if(stateDict.ContainsKey(s))
		{
			Switch(s);
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Clears the state.
	/// </summary>
	public void ClearState()
	{
		// No exit callback runs here, and the next change also skips exit because currentState is
		// null.
		currentState = null;
		currentStateKey = TinyStateNames.NONE;
	}
	
	///////////////////////////////////////////
	// UTILS
	///////////////////////////////////////////
	
	private void Switch(int s)
	{
		// Changing to the current key does nothing: no exit, no enter and no update skip.
		if(s == currentStateKey)
		{
			return;
		}
		
		if(currentState != null)
		{
			// Exit runs before the swap, so GetCurrentState still returns the old key during it.
			currentState.DoStateExit();	
		}
		
		currentState = stateDict[s];
		currentStateKey = s;
		
		if(currentState != null)
		{
			// Enter runs at once inside ChangeState, not on the next Update.
			currentState.DoStateEnter();
		}
		
		if(skipFirstUpdateAfterChange)
		{
			skipThisUpdate = true;	
		}
	}
}

public class TinyStateNames
{
	public static int NONE = -1;	
}

public class TinyState
{
	public delegate void OnDoAction();
	
	public OnDoAction onDoUpdate;
	public OnDoAction onDoEnter;
	public OnDoAction onDoExit;

	public virtual void DoStateUpdate()
	{
		if(onDoUpdate != null)
		{
			onDoUpdate();
		}
	}
	
	public virtual void DoStateEnter()
	{
		if(onDoEnter != null)
		{
			onDoEnter();
		}
	}
	
	public virtual void DoStateExit()
	{
		if(onDoExit != null)
		{
			onDoExit();
		}
	}
}
