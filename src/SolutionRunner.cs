/*
 * Runs the built solution and gathers the results of each run. StartRun clears the per-run
 * tallies, collects every IConveyor under the solution root (inactive ones included), calls their
 * start hooks and starts the dispenser. During a run, other code reports energy use, recycled
 * resources, unrecycled particles and errors here. StopRun stops the dispenser, sets time back to
 * normal speed and resets the conveyors. LoadLevel prepares a level by clearing the old solution,
 * building the hint, extra objects and saved solution, and starting a timer named after the level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SolutionRunner
{
	/// <summary>
	/// Found once, when the class is first used; the methods below dereference it without checking.
	/// </summary>
	private static ContainerDispenser dispenser;

	private static bool isRunning = false;

	private static Dictionary<Resource, int> recycledResources = new Dictionary<Resource, int>();
	private static List<ParticleData> unrecycledParticles = new List<ParticleData>();

	/// <summary>
	/// Filled by StartRun. While it is still null, ResetConveyors does nothing and SolutionFinished
	/// returns true.
	/// </summary>
	private static IConveyor[] conveyorsInSolution = null;

	public static event Action onErrorReported = null;

	/// <summary>
	/// One reported problem: a localization key, optional values to insert into its text, and the
	/// item that raised it.
	/// </summary>
	public class SolutionError
	{
		public string messageKey = string.Empty;
		public SolutionItem source = null;
		public string[] variableStrings;

		public SolutionError(string messageKey, SolutionItem source)
		{
			this.messageKey = messageKey;
			this.source = source;
		}
		public SolutionError(string messageKey, string[] variableStrings, SolutionItem source) : this (messageKey, source)
		{
			this.variableStrings = variableStrings;
		}
	}

	private static List<SolutionError> errorMessages = new List<SolutionError>();

	private static ContainerContents currentLevel = null;

	private static float solutionStartTime = 0f;
	private static int solutionUsedEnergy = 0;

	public enum SolutionFastForwardState
	{
		Normal,
		TimesTen,
		TimesTwenty
	}

	private static SolutionFastForwardState fastForwardState = SolutionFastForwardState.Normal;

	static SolutionRunner()
	{
		dispenser = UnityEngine.Object.FindObjectOfType<ContainerDispenser>();
	}

	/// <summary>
	/// The old level's timer is removed first. A null level only logs, leaving the old solution in
	/// place. Otherwise the solution is cleared before the hint is built, so hint items land under
	/// a fresh root. Extra objects go under the extra root, so the next load clears them too.
	/// </summary>
	public static void LoadLevel(ContainerContents newLevel)
	{
		if(currentLevel != null && GameTimers.HasTimer(currentLevel.name))
		{
			GameTimers.RemoveTimer(currentLevel.name);
		}

		currentLevel = newLevel;

		if (currentLevel == null)
		{
			Debug.LogError("[SolutionRunner] Level was null!");
			return;
		}
			
		dispenser.SetCurrentLevel(currentLevel);
		SolutionBuilder.CreateNewSolution();

		if (currentLevel.hintSolution != null)
		{
			string solutionXML = currentLevel.hintSolution.text;
			if (!string.IsNullOrEmpty(solutionXML))
			{
				GameSolution hintSolution = SolutionBuilder.XMLToSolution(solutionXML);
				SolutionBuilder.BuildHintSolution(hintSolution);
			}
		}
						
		// extra objects.
		if(currentLevel.extraObjects != null)
		{
			foreach(var extraObj in currentLevel.extraObjects)
			{
				GameObject instance = GameObject.Instantiate(extraObj.gameObject) as GameObject;
				instance.transform.position = extraObj.position;
				instance.transform.parent = SolutionBuilder.GetExtraObjectRoot();
			}
		}

		SolutionBuilder.BuildSavedSolution(currentLevel.name);

		GameAnalytics.LevelLoad(currentLevel);

		GameTimers.CreateTimer(currentLevel.name, false, false);
	}

	/// <summary>
	/// With no current level it only warns and still clears the dispenser and the solution.
	/// </summary>
	public static void ForceClearCurrentLevel()
	{
		if(currentLevel == null)
		{
			Debug.LogWarning("[SolutionRunner] Cannot clear level because it is already null.");
		}

		if(currentLevel != null && GameTimers.HasTimer(currentLevel.name))
		{
			GameTimers.RemoveTimer(currentLevel.name);
		}

		currentLevel = null;

		dispenser.SetCurrentLevel(currentLevel);
		SolutionBuilder.CreateNewSolution();
	}

	private static string GetTranslatedKey(string key)
	{
		return UITextUtil.ParseUIText(key);
	}

	public static ContainerContents GetCurrentLevel()
	{
		return currentLevel;
	}
		
	/// <summary>
	/// The tallies are cleared before the conveyors are collected and started, so nothing from a
	/// previous run carries over.
	/// </summary>
	public static void StartRun()
	{
		ResetSolution();

		Debug.Log("Started solution run.");
		solutionStartTime = Time.time;

		conveyorsInSolution = SolutionBuilder.GetSolutionRoot().GetComponentsInChildren<IConveyor>(true);

		foreach (IConveyor conveyor in conveyorsInSolution)
		{
			conveyor.OnSolutionRunStart();
		}

		isRunning = true;
		dispenser.BeginDispensing();
	}

	public static void StopRun()
	{
		isRunning = false;
		dispenser.StopDispensing();

		// make sure not to run in fastforward anymore after this point.
		SetFastforward(SolutionFastForwardState.Normal);

		// reset particles etc.
		ResetConveyors();

		Debug.Log("Stopped solution run.");
	}

	public static void ResetSolution()
	{
		solutionUsedEnergy = 0;
		recycledResources.Clear();
		unrecycledParticles.Clear();

		errorMessages.Clear();
	}

	private static void ResetConveyors()
	{
		if(conveyorsInSolution == null)
		{
			return;
		}

		// The entry point is reset on its own because it is looked up by name rather than
		// collected from the solution root.
		IConveyor entry = SolutionBuilder.GetEntryPoint();
		entry.ResetConveyor();

		foreach (IConveyor conveyor in conveyorsInSolution)
		{
			conveyor.ResetConveyor();
		}
	}

	public static bool SolutionRunning()
	{
		return isRunning;
	}

	/// <summary>
	/// Finished only when the entry point and every collected conveyor report IsAvailable; a single
	/// busy one means the run is still going.
	/// </summary>
	public static bool SolutionFinished()
	{
		if(conveyorsInSolution == null)
		{
			return true;
		}

		IConveyor entry = SolutionBuilder.GetEntryPoint();
		if(!entry.IsAvailable)
		{
			return false;
		}

		foreach(IConveyor conveyor in conveyorsInSolution)
		{
			if(!conveyor.IsAvailable)
			{
				return false;
			}
		}

		return true;
	}

	public static bool SolutionHasErrors()
	{
		return errorMessages != null && errorMessages.Count > 0;
	}

	/// <summary>
	/// Amounts add up per resource: adding 3 and then 2 of the same resource gives 5.
	/// </summary>
	public static void AddRecycledResource(Resource resource, int amount)
	{
		if(recycledResources.ContainsKey(resource))
		{
			recycledResources[resource] += amount;
		}
		else
		{
			recycledResources.Add(resource, amount);
		}
	}

	public static void AddUnrecycledParticle(ParticleData data)
	{
		unrecycledParticles.Add(data);
	}

	public static Dictionary<Resource, int> GetRecycledResources()
	{
		return recycledResources;
	}

	public static List<ParticleData> GetUnrecycledParticles()
	{
		return unrecycledParticles;
	}


	/// <summary>
	/// Time.time follows timeScale, so at ten times speed one real second adds about ten seconds
	/// here.
	/// </summary>
	public static float GetSolutionDuration()
	{
		if(!isRunning)
		{
			return 0f;
		}

		return Time.time - solutionStartTime;
	}

	public static int GetSolutionUsedEnergy()
	{
		return solutionUsedEnergy;
	}

	public static List<SolutionError> GetErrorMessages()
	{
		return errorMessages;
	}

	/// <summary>
	/// Amounts of zero or less are logged but still added, so a negative amount lowers the total.
	/// </summary>
	public static void UseUpEnergy(int amount)
	{
		if(amount <= 0)
		{
			Debug.Log("[SolutionRunner] Energy cost was smaller than or equal to 0.");
		}

		solutionUsedEnergy += amount;
	}

	public static void ReportError(string errorKey, SolutionItem source)
	{
		ReportError(errorKey, null, source);
	}

	/// <summary>
	/// The error is stored before listeners are notified, so handlers already see it in
	/// GetErrorMessages.
	/// </summary>
	public static void ReportError(string errorKey, string[] variableStrings, SolutionItem source)
	{
		Debug.Log("Reporting SolutionItem error.");
		errorMessages.Add(new SolutionError(errorKey, variableStrings, source));

		if(onErrorReported != null)
		{
			onErrorReported();
		}
	}

	public static void SetFastforward(SolutionFastForwardState state)
	{
		fastForwardState = state;

		if(fastForwardState == SolutionFastForwardState.TimesTwenty)
		{
			Time.timeScale = 20f;
		}
		else if(fastForwardState == SolutionFastForwardState.TimesTen)
		{
			Time.timeScale = 10f;
		}
		else
		{
			Time.timeScale = 1f;
		}
		Debug.Log("[SolutionRunner] Setting fast forward to " + fastForwardState);
	}

	public static bool IsFastforwarding()
	{
		return fastForwardState != SolutionFastForwardState.Normal;
	}

	/// <summary>
	/// Cycles Normal, then ten times, then twenty times, then back to Normal.
	/// </summary>
	public static void CycleFastForward()
	{
		if(fastForwardState == SolutionFastForwardState.Normal)
		{
			SetFastforward(SolutionFastForwardState.TimesTen);
		}
		else if(fastForwardState == SolutionFastForwardState.TimesTen)
		{
			SetFastforward(SolutionFastForwardState.TimesTwenty);
		}
		else // if time times twenty
		{
			SetFastforward(SolutionFastForwardState.Normal);
		}
	}

	public static SolutionFastForwardState FFWState
	{
		get
		{
			return fastForwardState;
		}
	}
}
