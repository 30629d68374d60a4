/*
 * SidebarContainerData carries a container and its dispenser to the panel. The panel lists one
 * icon per particle in the container, with buttons to run, fast-forward and stop the solution
 * test. Run switches the game state to solution testing and starts a blink timer on the
 * fast-forward button. Stop returns to the cargo bay move state and restores all icons. Each
 * update shows the run duration and an energy figure eased toward the used energy. While the
 * dispenser is dispensing, it also fades out the icon matching the dispensed particle, one icon at
 * a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SidebarContainerData : SidebarData
{
	public ContainerContents container;
    public ContainerDispenser dispenser;

	public SidebarContainerData(ContainerContents containerContents, ContainerDispenser dispenser)
	{
		container = containerContents;
        this.dispenser = dispenser;
	}

    public override SidebarMenu.SidebarPanelType GetPanelType()
    {
        return SidebarMenu.SidebarPanelType.Container;
    }
}

public class SidebarContainer : SidebarPanelCustom<SidebarContainerData>
{
	[SerializeField] private Text timerText = default;
	[SerializeField] private Text energyText = default;
    [SerializeField] private Sprite extraFastForwardIcon = default;

    /// <summary>
    /// Canvas groups of the built icons in particle order, so an index from the dispenser maps to
    /// the icon at the same position here.
    /// </summary>
    private List<CanvasGroup> particleIconCanvasGroups = new List<CanvasGroup>();
    /// <summary>
    /// Index of the last icon picked for fading; -1 means none has been picked yet.
    /// </summary>
    private int animatingIconIndex = -1;
    /// <summary>
    /// Alpha lost per second, so at 1 a fade from full opacity takes one second.
    /// </summary>
    private float fadingSpeed = 1;
    /// <summary>
    /// Seconds after a run starts before the fast-forward button begins to blink.
    /// </summary>
    private float fastForwardBlinkDelay = 10;

	private ParticleIcon iconPrefab;
	private Button buttonRunSolution;
	private Button buttonFastforwardSolution;
    private Button buttonStopSolution;
    
    private GameStateManager stateManager;

    /// <summary>
    /// Smoothed energy shown on screen. It is reset to zero on exit and on stop, so the next run
    /// counts up from zero.
    /// </summary>
    private float internalEnergyCount;

    private ContainerDispenser dispenser;
    /// <summary>
    /// Icon currently fading. While it is set, no new icon is picked.
    /// </summary>
    private CanvasGroup animatingGroup;

    private UIBlinkFastForward fastForwardBlinker;

    [SimpleInject]
    void ReceiveDependencies(GameStateManager stateManager)
    {
        this.stateManager = stateManager;
    }

    public override void InitializePanel(SidebarMenu menuManager)
    {
        iconPrefab = gameObject.FindComponentInChildren<ParticleIcon>(true, "ParticleIconPrefab");
        iconPrefab.gameObject.SetActive(false);

        buttonRunSolution = gameObject.FindComponentInChildren<Button>(true, "ButtonRunSolution");
        buttonRunSolution.onClick.AddListener(OnClickRun);

        buttonFastforwardSolution = gameObject.FindComponentInChildren<Button>(true, "ButtonFastforwardSolution");
        buttonFastforwardSolution.onClick.AddListener(OnClickFastForward);

        buttonStopSolution = gameObject.FindComponentInChildren<Button>(true, "ButtonStopSolution");
        buttonStopSolution.onClick.AddListener(OnClickStop);

        fastForwardBlinker = buttonFastforwardSolution.GetComponent<UIBlinkFastForward>();

        SetButtonsInteractable(false);

        gameObject.SetActive(false);
	}

	public override void OnPanelEnter()
	{
        animatingIconIndex = -1;
		gameObject.SetActive(true);
        SetButtonsInteractable(false);
        UpdateFFWButtonLook();
	}

	public override void OnPanelUpdate()
	{
		timerText.text = TimeUtility.FormatTimerSeconds(SolutionRunner.GetSolutionDuration());
        // Using Time.deltaTime as the lerp factor closes a fraction of the gap each frame, about a
        // sixtieth at 60 fps, so the display eases toward the real value instead of jumping.
        internalEnergyCount = Mathf.Lerp(internalEnergyCount, SolutionRunner.GetSolutionUsedEnergy(), Time.deltaTime);
		// "0000" pads to four digits, so 42 shows as 0042.
		energyText.text = (Mathf.RoundToInt(internalEnergyCount)).ToString("0000");

        if (dispenser.GetIsDispensing())
        {           
            int currentParticleIndex = dispenser.GetDispensedParticleIndex();

            //Maybe we missed some, maybe we missed none since it spat out so fast.
            if (animatingGroup == null)
            {
                // Moves on by at most one icon per finished fade, so particles dispensed in quick
                // succession fade one after another.
                if (currentParticleIndex >= animatingIconIndex + 1)
                {
                    animatingIconIndex++;
                }

                //Maybe avoid overflow.
                if (currentParticleIndex < particleIconCanvasGroups.Count)
                {
                    animatingGroup = particleIconCanvasGroups[animatingIconIndex];
                }
            }

            //Now we fade the current icon
            if (animatingGroup != null)
            {
                // With a fading speed of 1 at 60 fps, each frame removes about 1/60 of alpha; at
                // zero the icon is hidden and the slot freed for the next one.
                animatingGroup.alpha -= fadingSpeed * Time.deltaTime;

                if (animatingGroup.alpha <= 0)
                {
                    animatingGroup.gameObject.SetActive(false);

                    animatingGroup = null;
                }
            }
        }
	}

	public override void OnPanelExit()
	{
        internalEnergyCount = 0;

		gameObject.SetActive(false);
	}

	public override void BuildPanelFromCustomData(SidebarContainerData panelData)
	{
        UpdateFFWButtonLook();
		ClearAll();

		foreach (var data in panelData.container.particles)
		{
			ParticleIcon icon = Instantiate(iconPrefab, iconPrefab.transform.parent);
			icon.gameObject.SetActive(true);
			icon.BuildParticle(data);

            particleIconCanvasGroups.Add(icon.GetComponent<CanvasGroup>());
		}

        // Kept for OnPanelUpdate, which reads the dispenser's state every frame.
        dispenser = panelData.dispenser;
	}

	private void ClearAll()
	{
		Transform parent = iconPrefab.transform.parent;

        particleIconCanvasGroups.Clear();

		for (int i = parent.childCount - 1; i >= 0; i--)
		{
			Transform child = parent.GetChild(i);
			if (child == iconPrefab.transform)
				continue;

			Destroy(child.gameObject);
		}
	}

    private void OnClickRun()
    {
        stateManager.GoToState(GameStateManager.GameStateType.SolutionTest);
        UpdateFFWButtonLook();
        SetButtonsInteractable(true);
        ResetIcons();
        fastForwardBlinker.BlinkAfterSeconds(fastForwardBlinkDelay);
    }

    private void OnClickStop()
    {
        internalEnergyCount = 0;
        stateManager.GoToState(GameStateManager.GameStateType.CargoBayMove);
        SetButtonsInteractable(false);
        ResetIcons();
        UpdateFFWButtonLook();
        fastForwardBlinker.Reset();
    }

    private void OnClickFastForward()
    {
        SolutionRunner.CycleFastForward();
        UpdateFFWButtonLook();
        fastForwardBlinker.Reset();
    }

    /// <summary>
    /// The flag says whether a run is active: run is enabled only while stopped, and fast-forward
    /// only while running. The stop button is not changed here.
    /// </summary>
    private void SetButtonsInteractable(bool isRunning)
    {
        buttonRunSolution.interactable = !isRunning;
        buttonFastforwardSolution.interactable = isRunning;
    }

    private void UpdateFFWButtonLook()
    {
        // The ten-times speed state shows its own sprite. Any other state clears the override so
        // the button's normal image shows.
        if (SolutionRunner.FFWState == SolutionRunner.SolutionFastForwardState.TimesTen)
        {
            buttonFastforwardSolution.image.overrideSprite = extraFastForwardIcon;
        }
        else
        {
            buttonFastforwardSolution.image.overrideSprite = null;
        }
    }

    private void ResetIcons()
    {
        //Now reset the render mode of the output particle icons
        foreach (CanvasGroup cg in particleIconCanvasGroups)
        {
            cg.gameObject.SetActive(true);
            cg.alpha = 1;
        }

        //reset animating icons
        animatingIconIndex = -1;
        animatingGroup = null;
    }
}
