/*
 * Runs a queue of print jobs one at a time. Each job's object is copied, given the print shader,
 * and revealed from bottom to top while an IK-driven arm moves over it. The copy is then flashed,
 * dissolved and destroyed. Update starts the next queued job only when isPrinting is false, and it
 * drives the print head glow and an 11-second UI progress fill. PrintRoutine writes the shared
 * fields isPrinting, gizmoBounds and lastPrintJob, and UIBuildRoutine waits on uiProgressLerp,
 * which Update advances. Start must run first, because it fills in the shader property IDs that
 * PrintRoutine uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class Omnifacturer : MonoBehaviour
{
    OmnifacturerState state = OmnifacturerState.Idle;
    /// <summary>
    /// Each assignment refreshes the panels shown through UpdateCanvas.
    /// </summary>
    public OmnifacturerState State { get { return state; } set { state = value; UpdateCanvas(); } }

    public Texture overlayTexture;
    [SerializeField] Color printHeadGlowColor = Color.yellow;
    [SerializeField] Shader printShader = null;
    [SerializeField] ParticleSystem printerParticles = null;
    [SerializeField] ParticleSystem printerSparkParticles = null;
    [SerializeField] Transform printLocation = null;
    [SerializeField] Renderer printerHeadRenderer = null;
    [SerializeField] Transform printerIKTarget = null;
    [SerializeField] Transform printerHeadStartPosition = null;
    [SerializeField] ParticleSystem teleportParticles = null;
    [SerializeField] AudioSource armWeldAudioSource = null;
    [SerializeField] AudioClip teleportSound = null;
    [SerializeField] AudioClip beginSound = null;
    [SerializeField] AudioClip finishedSound = null;

    // UI stuff for FUN
    [Header("UI Items")]
    [SerializeField] RectTransform idlePanel = null;
    [SerializeField] RectTransform connectedPanel = null;
    [SerializeField] RectTransform printingPanel = null;
    [SerializeField] RectTransform resourceGroupPrefab = null;
    [SerializeField] RectTransform borderBackgroundMask = null;
    [SerializeField] Image buildIcon = null;
    [SerializeField] Text progressText = null;

    Queue<PrintJob> printQueue = new Queue<PrintJob>();
    bool isPrinting = false;

    float printerHeadAnimLerp = 0;

    float uiPrintAnimTimer = 0;
    /// <summary>
    /// The UI fill reaches 100% after 11 seconds of printing, well before the routine's full run of
    /// about 19 seconds (0.5 + 10 + 0.5 + 4 + 2 + 2, plus a frame).
    /// </summary>
    const float uiPrintAnimDuration = 11f;


    void Start()
    {
        printerParticles.Stop();

        shaderHeightProperty = Shader.PropertyToID("_Height");
        shaderGlowRangeProperty = Shader.PropertyToID("_GlowRange");
        shaderGlowColorProperty = Shader.PropertyToID("_GlowColor");
        shaderOverlayIntensityProperty = Shader.PropertyToID("_OverlayIntensity");
        shaderOverlayTextureProperty = Shader.PropertyToID("_Overlay");
        shaderDissolveExponent = Shader.PropertyToID("_DissolveExponent");
        shaderOverlayAddProperty = Shader.PropertyToID("_OverlayAdd");

        // The arm's IK target begins at its rest position, which is where PrintRoutine moves it
        // out from and back to.
        printerIKTarget.position = printerHeadStartPosition.position;

        // enable emission
        // why? i dont know
        printerHeadRenderer.material.name = printerHeadRenderer.material.name;
        printerHeadRenderer.material.EnableKeyword("_EMISSION");
    }

    /// <summary>
    /// True only when no job is queued and none is running.
    /// </summary>
    public bool IsDone {
        get { return !isPrinting && printQueue.Count == 0; }
    }

    void Update()
    {
        if (!isPrinting && printQueue.Count > 0)
        {
            // StartCoroutine runs PrintRoutine up to its first yield, so isPrinting is already
            // true before the next frame checks the queue. A job that is null or has a null
            // original ends immediately, so the next job is dequeued on the following frame.
            PrintJob job = printQueue.Dequeue();
            // Resetting the progress here keeps UIBuildRoutine from seeing the previous job's
            // value of 1 and finishing at once.
            uiProgressLerp = 0;
            StartCoroutine(PrintRoutine(job));
            buildIcon.sprite = job.icon;
            uiPrintAnimTimer = 0;
        }

        // The head glow ramps over about one second toward 1 while printing and stays there, and
        // goes back toward 0 otherwise.
        if (isPrinting)
        {
            printerHeadAnimLerp = Mathf.Clamp01(printerHeadAnimLerp + Time.deltaTime);
        }
        else if (printerHeadAnimLerp > 0)
        {
            printerHeadAnimLerp = Mathf.Clamp01(printerHeadAnimLerp - Time.deltaTime);
        }

        if (isPrinting && uiPrintAnimTimer < uiPrintAnimDuration)
        {
            uiPrintAnimTimer += Time.deltaTime;
            // Example: after 5.5 seconds the fill is 0.5 and the text shows 50%. FloorToInt keeps
            // 0.999 at 99%, so 100% appears only when the fill is complete.
            uiProgressLerp = Mathf.Clamp01(uiPrintAnimTimer / uiPrintAnimDuration);
            buildIcon.fillAmount = uiProgressLerp;
            progressText.text = Mathf.FloorToInt(uiProgressLerp * 100).ToString() + "%";
        }

        printerHeadRenderer.material.color = Color.Lerp(Color.white, printHeadGlowColor, printerHeadAnimLerp);
        // The emission goes from black to three times the glow colour, following the same ramp as
        // the base colour.
        printerHeadRenderer.material.SetColor(ShaderPropertiesUtility.standardShaderEmissionColor, Color.Lerp(Color.black, printHeadGlowColor * 3, printerHeadAnimLerp));
    }


    /// <summary>
    /// Used as the shader glow range and as the margin by which the reveal sweep starts below and
    /// ends above the object.
    /// </summary>
    float heightBuffer = 0.1f;
    
    /// <summary>
    /// Rejects null. The same job may be queued more than once and is then printed more than once,
    /// in order.
    /// </summary>
    public void AddPrintJob(PrintJob printJob)
    {
        if (printJob == null)
        {
            Debug.LogError("[" + this + "] Print job is null!");
            return;
        }

        printQueue.Enqueue(printJob);
    }

    Bounds gizmoBounds;
    PrintJob lastPrintJob;

    float uiProgressLerp;

    /// <summary>
    /// The phases run in order: the arm moves out over 0.5 seconds, the copy is prepared, a
    /// 10-second height sweep reveals it, a 0.5-second flash plays while the arm returns, then a
    /// 4-second pause, a 2-second dissolve and a 2-second hold before cleanup.
    /// </summary>
    IEnumerator PrintRoutine(PrintJob job)
    {
        if (job == null || job.original == null)
        {
            Debug.LogError("[" + this + "] Printing job or original object were null!");
            yield break;
        }
        State = OmnifacturerState.Building;

        // This UI routine runs alongside the print and waits for Update to bring uiProgressLerp to
        // 1.
        StartCoroutine(UIBuildRoutine(job, uiPrintAnimDuration));

        SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, beginSound, armWeldAudioSource.transform.position);
        isPrinting = true;

        float duration = 0.5f;
        float timer = 0;
        // move arm out
        while (timer < duration)
        {
            timer += Time.deltaTime;
            float lerp = Mathf.Clamp01(timer / duration);

            // Over 0.5 seconds the IK target moves in a straight line from its rest point to the
            // print location.
            printerIKTarget.position = Vector3.Lerp(printerHeadStartPosition.position, printLocation.position, lerp);

            yield return null;
        }
        printerParticles.Play();
        armWeldAudioSource.Play();

        // instantiate object to print at print position
        GameObject effectsCopy = Instantiate(job.original);

        // Check for overrides information in the print job
        PrintOverrideData overrideData = effectsCopy.GetComponent<PrintOverrideData>();
        ISelectable selectable = effectsCopy.GetComponent<ISelectable>();
        if (selectable != null) {
            // The copy is made unselectable, so it cannot be selected while it is shown as a
            // print.
            selectable.ForceUnselectable();
        }

        effectsCopy.transform.position = printLocation.position;
        effectsCopy.transform.localEulerAngles = effectsCopy.transform.localEulerAngles.ySet(0);

        // Override the scale here
        if(overrideData != null){
            // The override replaces the copied object's scale before its bounds are gathered, so
            // the sweep height matches the scaled size.
            effectsCopy.transform.localScale = overrideData.localScale;
        }

        // Inactive children are included, so their renderers also take part in the shader swap.
        List<Renderer> renderers = new List<Renderer>(effectsCopy.gameObject.GetComponentsInChildren<Renderer>(includeInactive:true));
        // gather bounds of printed thing
        Bounds objectBounds = new Bounds(printLocation.position, Vector3.zero);

        List<Material> allMaterials = new List<Material>();

        var sparkMain = printerSparkParticles.main;
        sparkMain.startColor = printHeadGlowColor;

        // destroy renderers that aren't mesh renderers
        // i know it's ugly but can't call renderers.Remove(renderer) from inside of the loop AND modify renderers too
        for (int i = renderers.Count - 1; i >= 0; i--)
        {
            Renderer renderer = renderers[i];
            if (!(renderer is MeshRenderer))
            {
                // Destroy takes effect only later in the frame, so the deactivate-and-wait below
                // keeps the removed renderers out of the bounds gathered next.
                Destroy(renderer);
                renderers.Remove(renderer);
            }
        }

        // now deactivate (so the mesh renderers don't get their bounds updated) the effect object copy and wait for one frame so we can enable it and only get the new mesh renderer bounds
        effectsCopy.gameObject.SetActive(false);
        // Waiting one frame lets the queued destroys finish before the copy is reactivated.
        yield return null;
        effectsCopy.gameObject.SetActive(true);

        float overlayMaterialIntensity = 0.4f;
        // now actually set the shader and gather new bounds
        foreach (Renderer renderer in renderers)
        {
            // Reading materials gives this renderer its own material instances. These are
            // collected so that every later phase can drive them and cleanup can destroy them.
            Material[] materials = renderer.materials;
            allMaterials.AddRange(materials);
            foreach (Material mat in materials)
            {
                mat.shader = printShader;
                mat.SetTexture(shaderOverlayTextureProperty, overlayTexture);
                mat.SetFloat(shaderOverlayIntensityProperty, overlayMaterialIntensity);
                mat.SetFloat(shaderGlowRangeProperty, heightBuffer);
                mat.SetFloat(shaderDissolveExponent, 0f);
                mat.SetColor(shaderGlowColorProperty, printHeadGlowColor * 4);
            }
            renderer.materials = materials;

            // Only enabled renderers that are active in the hierarchy add to the bounds; others
            // still receive the shader.
            if (renderer.enabled && renderer.gameObject.activeInHierarchy)
            {
                objectBounds.Encapsulate(renderer.bounds);
            }

            if (renderer.shadowCastingMode != ShadowCastingMode.Off)
            {
                // Shadow-casting renderers are switched to two-sided shadows, and renderers with
                // shadows off stay off.
                renderer.shadowCastingMode = ShadowCastingMode.TwoSided;
            }
        }
        gizmoBounds = objectBounds;


        // Lifts the copy so that the bottom of its bounds sits at the print location. For example,
        // with the bounds centre 1 above the pivot and a half-height of 1.5, the pivot rises by
        // 0.5.
        effectsCopy.transform.position = new Vector3(printLocation.position.x, printLocation.position.y + (objectBounds.extents.y - (objectBounds.center.y - effectsCopy.transform.position.y)), printLocation.position.z);

        float printStartPoint = printLocation.position.y - heightBuffer;
        // For an object 2 units tall at y = 0, the sweep runs from -0.1 to 2.1.
        float printEndPoint = printLocation.position.y + (objectBounds.size.y) + heightBuffer;

        duration = 10.0f;
        timer = 0;
        
        // MOVE ARM while printing
        float printerHeadMoveInterval = 0.2f;
        // Starting at 0 with a 0.2 interval means the first random head target is picked only
        // after 0.2 seconds; until then the head aims at the print location.
        float lastPrinterHeadMove = 0;
        Vector3 printerHeadTarget = printLocation.position;
        while (timer < duration)
        {
            // move from bottom to top of spacecraft part
            float height = Mathf.Lerp(printStartPoint, printEndPoint, Mathf.Clamp01(timer / duration));
            // now update all materials to follow the height
            foreach (Material mat in allMaterials)
            {
                // Every material gets the same height each frame, so all parts of the object are
                // revealed at the same world height.
                mat.SetFloat(shaderHeightProperty, height);
            }

            if (timer - lastPrinterHeadMove >= printerHeadMoveInterval)
            {
                // The head picks a random point within the object's horizontal extents at the
                // current sweep height.
                printerHeadTarget = new Vector3(printLocation.position.x + objectBounds.extents.x * UnityEngine.Random.Range(-1f, 1f), height, printLocation.position.z + objectBounds.extents.z * UnityEngine.Random.Range(-1f, 1f));
                lastPrinterHeadMove = timer;
            }

            // Easing by deltaTime * 20 covers about a third of the remaining distance per frame at
            // 60 frames per second, which smooths the jumps between random targets.
            printerIKTarget.position = Vector3.Lerp(printerIKTarget.position, printerHeadTarget, Time.deltaTime * 20);
            printerIKTarget.position = new Vector3(printerIKTarget.position.x, height, printerIKTarget.position.z);  // overwrite the height with the preferred height


            timer += Time.deltaTime;
            yield return null;
        }
        // stop waiting noises
        printerParticles.Stop();
        // The weld loop is stopped here, and the finish one-shot plays in its place.
        armWeldAudioSource.Stop();
        // print finish noises
        SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, finishedSound, armWeldAudioSource.transform.position);

        // flash effect on print head and move arm back
        Vector3 printerEndPosition = printerIKTarget.position;
        timer = 0;
        duration = 0.5f;
        // The glow shifts from four times the head colour to six times cyan while the arm returns
        // to rest from wherever the sweep left it.
        while (timer < duration)
        {
            timer += Time.deltaTime;
            float lerp = Mathf.Clamp01(timer / duration);

            foreach (Material mat in allMaterials)
            {
                mat.SetColor(shaderGlowColorProperty, Color.Lerp(printHeadGlowColor * 4, Color.cyan * 6, lerp));
            }

            printerIKTarget.position = Vector3.Lerp(printerEndPosition, printerHeadStartPosition.position, lerp);

            yield return null;
        }

        // earthly teleportation effect thing (for onlooker aesthetics)
        yield return new WaitForSeconds(4f);
        // The teleport effect starts only after the 4-second pause that follows the flash.
        teleportParticles.Play();
        SyrotiaAudio.PlayOneShot3D(AudioMixerGroupType.Effects, teleportSound, printLocation.position);

        timer = 0;
        duration = 2f;

        while (timer < duration)
        {
            timer += Time.deltaTime;
            float lerp = Mathf.Clamp01(timer / duration);
            foreach (Material mat in allMaterials)
            {
                // The dissolve exponent and the overlay add both rise from 0 to 1 over 2 seconds.
                mat.SetFloat(shaderDissolveExponent, lerp);
                mat.SetFloat(shaderOverlayAddProperty, lerp);
            }
            yield return null;
        }

        yield return new WaitForSeconds(2f);

        // Finally, clean up after the print, whew!
        Destroy(effectsCopy);
        // The material instances created from renderer.materials are destroyed along with the
        // copy.
        foreach (Material mat in allMaterials)
        {
            Destroy(mat);
        }

        // lastPrintJob is set only after the full routine. Clearing isPrinting lets Update dequeue
        // the next job.
        lastPrintJob = job;
        isPrinting = false;
    }

    public void UpdateCanvas()
    {
        OmnifacturerState stateToShow = State;

        // Each state activates at most one of the three panels.
        idlePanel.gameObject.SetActive(stateToShow == OmnifacturerState.Idle);
        connectedPanel.gameObject.SetActive(stateToShow == OmnifacturerState.Connected);
        printingPanel.gameObject.SetActive(stateToShow == OmnifacturerState.Building);
    }

    public PrintJob GetLastPrintJob()
    {
        return lastPrintJob;
    }

    void OnDrawGizmos()
    {
        // Draws the bounds of the most recent print; these stay at their default until a print has
        // gathered them.
        Gizmos.DrawWireCube(gizmoBounds.center, gizmoBounds.size);
    }

    IEnumerator UIBuildRoutine(PrintJob job, float duration)
    {
        // hide panels
        borderBackgroundMask.gameObject.SetActive(false);
        // Hides every child under resourceGroupPrefab's parent, the prefab itself included.
        foreach (Transform t in resourceGroupPrefab.transform.parent)
        {
            t.gameObject.SetActive(false);
        }

        // Waits until Update has brought the fill to 1, which takes 11 seconds of printing.
        while (uiProgressLerp < 1)
        {
            yield return null;
        }

        borderBackgroundMask.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// A PrintJob contains information about the item that is being printed.
    /// </summary>
    public class PrintJob
    {
        /// <summary>
        /// The object copied at the print location; a null value makes PrintRoutine log an error
        /// and skip the job.
        /// </summary>
        public GameObject original;
        public MaterialContent[] cost;
        public Sprite icon;
        public string nameKey;

        public PrintJob(GameObject originalObject, MaterialContent[] cost, Sprite icon, string nameKey)
        {
            this.original = originalObject;
            this.cost = cost;
            this.icon = icon;
            this.nameKey = nameKey;
        }
    }
    /// <summary>
    /// Idle, Connected and Building each map to one panel in UpdateCanvas.
    /// </summary>
    public enum OmnifacturerState
    {
        Idle,       
        Connected,  
        Building,
    }

    /// <summary>
    /// These IDs are assigned in Start and stay zero until it has run.
    /// </summary>
    int shaderHeightProperty;
    int shaderGlowRangeProperty;
    int shaderGlowColorProperty;
    int shaderOverlayIntensityProperty;
    int shaderOverlayTextureProperty;
    int shaderDissolveExponent;
    int shaderOverlayAddProperty;

}
