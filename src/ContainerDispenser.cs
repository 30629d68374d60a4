/*
 * Drives the level's dispenser. BeginDispensing clones the current level's ContainerContents,
 * fills a scrolling strip with one icon per particle and starts feeding particles one at a time
 * into the solution's entry conveyor whenever that conveyor is available. Update keeps dispensing
 * while the working copy still has particles and scrolls the strip to the last particle sent. Once
 * the copy is empty, it switches back to the default image after three seconds. StopDispensing
 * resets the strip and the index. SetCurrentLevel has to set containerContents before
 * BeginDispensing, because the copy is made from it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContainerDispenser : MonoBehaviour, IUISelectable
{
    [SerializeField] RectTransform defaultImage;
    [SerializeField] RectTransform contentScroll;
    [SerializeField] CanvasGroup contentCanvasGroup;
    [SerializeField] RectTransform particleGroupPrefab;

    [SerializeField] Transform startPoint;

    [SerializeField] AudioSource soundSource;

    ContainerContents containerContents;
    /// <summary>
    /// Clone that is used up while dispensing; particles are removed from it, not from
    /// containerContents.
    /// </summary>
    ContainerContents currentLevelWorkCopy;
    bool isDispensing = false;

	ParticleCreator particleCreator;

    List<RectTransform> currentParticleIcons = new List<RectTransform>();
    /// <summary>
    /// Index of the last particle sent, or -1 before the first; it also sets where the strip
    /// scrolls to.
    /// </summary>
    int currentParticleIndex = -1;
    /// <summary>
    /// Horizontal spacing of one particle icon in the strip; the scroll target is
    /// currentParticleIndex * -particleOffset, e.g. index 2 gives -564.
    /// </summary>
    const float particleOffset = 282f;   

    [SimpleInject]
    private void ReceiveDependencies(ParticleCreator particleCreator)
    {
        this.particleCreator = particleCreator;
    }

    private void Awake()
    {
        // The prefab stays in the hierarchy as an inactive template that BuildScreen clones and
        // never destroys.
        particleGroupPrefab.gameObject.SetActive(false);
        ShowContents(false);
    }

    public void SetCurrentLevel(ContainerContents newLevel)
    {
        containerContents = newLevel;
    }

    List<ParticleIcon> sidebarParticleIcons;

    public SidebarData GetSideBarData()
    {
        return new SidebarContainerData(containerContents, this);
    }

    public bool forceUnselectable = false; 

    public bool CanBeSelected(SelectionModeFlags mode)
    {
        // Selectable only in the default mode, when not forced off, and while SolutionRunner
        // reports a current level.
        return !forceUnselectable && mode.HasFlag(SelectionModeFlags.Default) && SolutionRunner.GetCurrentLevel() != null;
    }

    void CreateWorkingCopy()
    {
        currentLevelWorkCopy = Instantiate(containerContents);
    }

    public void BeginDispensing()
    {
        Debug.Log("["+this+"] Began dispensing.");

        // The copy has to exist before BuildScreen, which returns early without it, and before
        // DispenseParticle, which reads from it.
        CreateWorkingCopy();
        BuildScreen();

        // Reset before the first DispenseParticle so the first particle sent gets index 0.
        currentParticleIndex = -1;
        isDispensing = true;
        
        // Sends the first particle right away if the entry point is free; otherwise Update keeps
        // retrying.
        DispenseParticle();

        ShowContents(true);

        soundSource.Play();
    }

    public void StopDispensing()
    {
        Debug.Log("[" + this + "] Stopped dispensing.");

        isDispensing = false;
        currentParticleIndex = -1;

        // Snaps the strip back to its start instead of easing it there.
        contentScroll.anchoredPosition = contentScroll.anchoredPosition.xSet(0f);

        ShowContents(false);
        // Cancels a pending switch to the default image queued by Update; the string has to match
        // the method name.
        CancelInvoke("ShowDefaultContainerScreen");

        soundSource.Stop();
    }

    void Update()
    {
        // The strip's alpha pulses on a sine of time in both states, faster when idle (8) than
        // while dispensing (5).
        float blinkSpeed = isDispensing ? 5f : 8f;

        contentCanvasGroup.alpha = Mathf.Sin(Time.time * blinkSpeed).Remap(-1f, 1f, 0.5f, 1f);

        if (isDispensing == false)
        {
            return;
        }

        contentScroll.anchoredPosition = Vector2.Lerp(contentScroll.anchoredPosition, contentScroll.anchoredPosition.xSet(currentParticleIndex * - particleOffset), Time.deltaTime * 5f);

        if (currentLevelWorkCopy != null && currentLevelWorkCopy.particles.Count > 0)
        {
            // Called every frame, but DispenseParticle only sends when the entry conveyor is
            // available, so the conveyor sets the pace.
            DispenseParticle();
        }
        else
        {
            // Queues the switch once, three seconds after the last particle leaves, unless one is
            // already pending or the default image is already showing.
            if(!IsInvoking("ShowDefaultContainerScreen") && !defaultImage.gameObject.activeSelf)
            {
                Invoke("ShowDefaultContainerScreen", 3f);
            }
        }
    }

    void DispenseParticle()
    {
        // With no entry point, or one that is not available, nothing happens and the index stays
        // the same.
        IConveyor entryPoint = SolutionBuilder.GetEntryPoint();

        if (entryPoint != null && entryPoint.IsAvailable)
        {
            currentParticleIndex++;
            // Always takes the front particle, so particles go out in the order they have in the
            // asset.
            ParticleData pData = currentLevelWorkCopy.particles[0];
            currentLevelWorkCopy.particles.Remove(pData);
            ParticleVisualizer pArchetype = particleCreator.CreateParticle(pData, true, true, 64f);
            pArchetype.transform.position = startPoint.position;

            
            // The entry conveyor takes the visual, which starts at startPoint's position.
            entryPoint.ReceiveParticle(pArchetype);
        }
    }

    public int GetDispensedParticleIndex()
    {
        return currentParticleIndex;
    }

    public bool GetIsDispensing()
    {
        return isDispensing;
    }

    void BuildScreen()
    {
        if (currentLevelWorkCopy == null)
        {
            return;
        }

        Transform contentGroup = particleGroupPrefab.transform.parent;

        // Walks the children backwards while destroying every earlier group, skipping the template
        // prefab.
        for (int i = contentGroup.childCount - 1; i >= 0; i--)
        {
            Transform child = contentGroup.GetChild(i);

            if (child == particleGroupPrefab.transform)
            {
                continue; //don't do anything to the prefab
            }

            Destroy(child.gameObject);
        }

        currentParticleIcons.Clear();

        for (int i = 0; i < currentLevelWorkCopy.particles.Count; i++)
        {
            ParticleData pData = currentLevelWorkCopy.particles[i];

            RectTransform particleGroup = Instantiate(particleGroupPrefab);
            particleGroup.transform.SetParent(particleGroupPrefab.transform.parent, false);

            particleGroup.gameObject.SetActive(true);

            ParticleIcon particleIcon = particleGroup.gameObject.FindComponentInChildren<ParticleIcon>(false);

            particleIcon.BuildParticle(pData);

            Text particleCountText = particleGroup.gameObject.FindComponentInChildren<Text>(true, "Counter");
            // Labels each group with its 1-based position, e.g. the third of five reads '3/5'.
            particleCountText.text = (i + 1).ToString() + "/" + currentLevelWorkCopy.particles.Count.ToString();

            currentParticleIcons.Add(particleGroup);
        }
    }

    /// <summary>
    /// Shows either the content strip or the default image, never both.
    /// </summary>
    void ShowContents(bool show)
    {
        contentScroll.gameObject.SetActive(show);
        defaultImage.gameObject.SetActive(!show);
    }

    public void OnSelectBegin()
    {
    }

    public void OnSelectEnd()
    {
    }

    void ShowDefaultContainerScreen()
    {
        ShowContents(false);
    }

    public void ForceUnselectable()
    {
        forceUnselectable = true;
    }

    public GameObject AttachedGameObject
    {
        get
        {
            return gameObject;
        }
    }

    public void OnSelect()
    {
        SelectHighlighter highlighter = GetComponent<SelectHighlighter>();

        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Normal);
        }
    }

    public void OnUnselect()
    {
        SelectHighlighter highlighter = GetComponent<SelectHighlighter>();

        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
    }

    public void OnHoverEnter()
    {
        SelectHighlighter highlighter = GetComponent<SelectHighlighter>();

        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Hover);
        }
    }

    public void OnHoverLeave()
    {
        SelectHighlighter highlighter = GetComponent<SelectHighlighter>();

        if (highlighter != null)
        {
            highlighter.SetHighlights(HighlightType.Off);
        }
    }
}
