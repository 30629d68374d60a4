/*
 * Shows a container's contents as a preview and runs the move from the preview into the cargo bay.
 * VisualizeContents places one particle object at each UI layout placeholder, sets the origin logo
 * and the zero-padded index, and shows the install canvas. Clicking install starts SwitchRoutine,
 * which moves the camera through the door point to the main point and waits for the one-time intro
 * popup. It then shows the level hint and switches the game state to CargoBayMove. Initialize is
 * guarded by a flag and is called from Start, ResetAnimation and VisualizeContents, so any of them
 * can run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ContainerVisualizer : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Not read by any code in this class.
    /// </summary>
    public ContainerContents testContent = null;
    [SerializeField]
    private RectTransform particlePositionParent = null;
    [SerializeField]
    private RectTransform particlePositionPrefab = null;
    [SerializeField]
    private Transform cameraPointPreview = null;
    [SerializeField]
    private Transform cameraPointMain = null;
    [SerializeField]
    private Animator animator = null;
    [SerializeField]
    private Transform particleParent = null;
    [SerializeField]
    private MeshRenderer containerOriginImage = null;
    [SerializeField]
    private Text containerIndexDisplay = null;
    [SerializeField]
    private Button installButton = null;
    [SerializeField]
    private GameObject installCanvas = null;
    [SerializeField]
    private Transform cameraDoorPoint = null;

    List<RectTransform> particlePositions = new List<RectTransform>();
    /// <summary>
    /// Number of placeholders created; particle i is placed at placeholder i.
    /// </summary>
    int maxParticles = 8; // for now, could be more generic, but is a bit more complicated with UI layout groups
    bool initialized = false;
    GameStateManager stateManager = null;
    SelectionManager selectionManager = null;
    /// <summary>
    /// Running install coroutine; it is set back to null when the coroutine finishes.
    /// </summary>
    Coroutine switchRoutine = null;
    List<ParticleVisualizer> particleVisualizers = new List<ParticleVisualizer>();
    /// <summary>
    /// Per-renderer override for the logo texture, so the shared material stays unchanged.
    /// </summary>
    MaterialPropertyBlock iconMaterialProperty = null;
    ContainerDispenser dispenser = null;
    /// <summary>
    /// True while the container-click intro popup is open; SwitchRoutine waits on it.
    /// </summary>
    bool showingIntro = false;
    #endregion

    #region Inject
    [SimpleInject]
    void ReceiveDependencies(GameStateManager stateManager, SelectionManager selectionManager, ContainerDispenser dispenser)
    {
        this.stateManager = stateManager;
        this.selectionManager = selectionManager;
        this.dispenser = dispenser;
    }
    #endregion

    #region Unity
    private void Start()
    {
        Initialize();
        // The install button is shown only after contents have been visualized.
        installCanvas.gameObject.SetActive(false);
    }
    #endregion

    void Initialize()
    {
        if (!initialized)
        {
            initialized = true;
            iconMaterialProperty = new MaterialPropertyBlock();

            for (int i = 0; i < maxParticles; i++)
            {
                // Clones the hidden template into its parent, so the layout group arranges the
                // copies as particle slots.
                RectTransform particlePlaceHolder = particlePositionPrefab.InstantiateUnderSameParent();

                particlePositions.Add(particlePlaceHolder);

                particlePlaceHolder.gameObject.SetActive(true);
            }

            // The template itself is hidden so it doesn't take a layout slot.
            particlePositionPrefab.gameObject.SetActive(false);

            installButton.onClick.AddListener(OnInstallClick);
        }
    }

    public void ResetAnimation()
    {
        Initialize();
        // Clears both animator bools before firing "reset", so the animator doesn't go straight
        // back to the down or installed pose.
        animator.SetBool("down", false);
        animator.SetBool("installed", false);
        animator.SetTrigger("reset");
        installCanvas.gameObject.SetActive(false);
    }

    public void VisualizeContents(ContainerContents contents)
    {
        if(contents == null)
        {
            Debug.LogError("[" +  this + "] Contents to visualize were null.");
            return;
        }


        Initialize();
        // SetParent with worldPositionStays false keeps the camera's local position and rotation
        // and applies them relative to cameraPointPreview.
        SyrotiaCamera.mainCamera.transform.SetParent(cameraPointPreview, false);
        animator.SetBool("down", true);

        // Objects from the previous call are destroyed, so repeated calls don't stack particles.
        for(int i = 0; i < particleVisualizers.Count; i++)
        {
            Destroy(particleVisualizers[i].gameObject);
        }
        particleVisualizers.Clear();

        // hide unused particle placeholders
        for(int i = 0; i < particlePositions.Count; i++)
        {
            // Only the first contents.particles.Count placeholders stay active, so the layout
            // spaces just those.
            particlePositions[i].gameObject.SetActive(i < contents.particles.Count);
        }

        // force ui update, so we can copy the placeholder positions
        LayoutRebuilder.ForceRebuildLayoutImmediate(particlePositionParent);

        // find particle with most resources
        int largestParticleTotalResourceCount = -1;
        for(int i = 0; i < contents.particles.Count; i++)
        {
            // The loop starts from -1, so a particle with a total of 0 is still recorded as the
            // largest.
            int particleResourceCount = contents.particles[i].GetTotalResourceCount();
            if(particleResourceCount > largestParticleTotalResourceCount)
            {
                largestParticleTotalResourceCount = particleResourceCount;
            }
        }
        
        // add visualizers where necessary
        for(int i = 0; i < contents.particles.Count; i++)
        {
            // The largest total is passed to CreateParticle as its referenceSize argument.
            ParticleVisualizer newVisualizer = ParticleCreator.use.CreateParticle(contents.particles[i], true, true, largestParticleTotalResourceCount);
           
            // The world position is set first; assigning transform.parent afterwards keeps it, so
            // the particle stays over its placeholder.
            newVisualizer.transform.position = particlePositions[i].position;
            newVisualizer.transform.parent = particleParent;

            particleVisualizers.Add(newVisualizer);
        }

        // set icon
        if(contents.origin != null)
        {
            containerOriginImage.enabled = true;

            // Reads contents.origin.logo's texture; the property block applies it to this renderer
            // only.
            iconMaterialProperty.SetTexture("_BaseMap", contents.origin.logo.texture);
            containerOriginImage.SetPropertyBlock(iconMaterialProperty);
        }
        else
        {
            containerOriginImage.enabled = false;
        }

        // D3 pads to three digits: index 7 shows as "007", while 1234 stays "1234".
        containerIndexDisplay.text = contents.IndexInCollection.ToString("D3");
        
        // always show...
        installCanvas.gameObject.SetActive(true);
    }

    void OnInstallClick()
    {
        // A second click restarts the sequence instead of running two camera moves at once.
        if(switchRoutine != null)
        {
            StopCoroutine(switchRoutine);
        }
        switchRoutine = StartCoroutine(SwitchRoutine());
    }

    System.Collections.IEnumerator SwitchRoutine()
    {
        installCanvas.gameObject.SetActive(false);
        // The selection is cleared before the camera leaves the preview.
        selectionManager.ClearSelection();
        animator.SetBool("installed", true);
        Camera targetCam = SyrotiaCamera.mainCamera;
        Vector3 startPos = targetCam.transform.position;

        // lerp to door point
        Vector3 endPos = cameraDoorPoint.position;
        float duration = 0.3f;
        float timer = 0;
        // On the last frame timer/duration can exceed 1, but Vector3.Lerp clamps t. With duration
        // 0.3 and 60 fps the camera reaches endPos after about 19 frames. Only the position
        // changes in this phase.
        while(timer <= duration)
        {
            timer += Time.deltaTime;
            targetCam.transform.position = Vector3.Lerp(startPos, endPos, timer / duration);
            yield return null;
        }

        // lerp to main camera point
        startPos = targetCam.transform.position;
        endPos = cameraPointMain.position;

        Quaternion startRot = targetCam.transform.rotation;
        Quaternion endRot = cameraPointMain.rotation;

        duration = 0.6f;
        timer = 0;
        // The second phase also blends rotation; Quaternion.Lerp clamps t in the same way.
        while(timer <= duration)
        {
            timer += Time.deltaTime;
            targetCam.transform.position = Vector3.Lerp(startPos, endPos, timer / duration);
            targetCam.transform.rotation = Quaternion.Lerp(startRot, endRot, timer / duration);
            yield return null;
        }

        // The camera is reparented and its local pose zeroed, so it sits exactly on
        // cameraPointMain and follows it from now on.
        targetCam.transform.SetParent(cameraPointMain, false);
        targetCam.transform.localPosition = Vector3.zero;
        targetCam.transform.localRotation = Quaternion.identity;

        // Show container click intro
        showingIntro = false;
        // showingIntro was just reset, so the loop below waits only if the intro is actually
        // opened here.
        if (!ALTALIA.Save.GameSave.data.gameProgressData.hintClickContainerSeen)
        {
            ShowContainerClickIntro();
        }

        while (showingIntro) yield return null;

        // show level hint if needed
        ContainerContents curLevel = SolutionRunner.GetCurrentLevel();
        // The hint popup isn't awaited; the state change below follows in the same frame.
        if(curLevel != null && !string.IsNullOrEmpty(curLevel.hintMessageKey))
        {
            PopupCanvas.use.ShowGenericPopup(GetTranslatedKey(curLevel.hintMessageKey), string.Empty, 
                new PopupGeneric.ButtonInfo[]{new PopupGeneric.ButtonInfo(GetTranslatedKey("generic_continue"), PopupCanvas.use.RemovePanel)});
        }

        stateManager.GoToState(GameStateManager.GameStateType.CargoBayMove);

        switchRoutine = null;
    }

    private void ShowContainerClickIntro()
    {
        // The seen flag is saved before the popup appears, so the intro shows only once even if
        // it's never confirmed.
        showingIntro = true;
        ALTALIA.Save.GameSave.data.gameProgressData.hintClickContainerSeen = true;
        ALTALIA.Save.GameSave.Save();

        string message = I2.Loc.LocalizationManager.GetTranslation("hint_clickcontainer");
        PopupCanvas.use.ShowGenericPopup(message, string.Empty, 
            new PopupGeneric.ButtonInfo[]{new PopupGeneric.ButtonInfo(I2.Loc.LocalizationManager.GetTranslation("generic_ok"), OnContainerIntroConfirm)});
    }

    private void OnContainerIntroConfirm(PopupGeneric popup)
    {
        PopupCanvas.use.RemovePanel(popup);

        // After confirmation, the dispenser is highlighted and the waiting SwitchRoutine is
        // released.
        AttentionDrawer.Create(dispenser.gameObject);

        showingIntro = false;
    }

    private static string GetTranslatedKey(string key)
    {
        // Level hint and button texts go through UITextUtil.ParseUIText, while the intro text uses
        // LocalizationManager directly.
        return UITextUtil.ParseUIText(key);
    }
}
