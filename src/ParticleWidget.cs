/*
 * Shows a widget that stays above one chosen particle visualizer. Open records the particle, moves
 * the widget onto it, shows the graphics and fills the icon from its particle data. Update then
 * re-centers the widget every frame. Close only hides the graphics and leaves FocusParticle set,
 * so the widget keeps following that particle.
 */
using UnityEngine;

public class ParticleWidget : SyrotiaSingletonExisting<ParticleWidget>
{
    [SerializeField]
    private RectTransform graphicsRoot;
    [SerializeField]
    private ParticleIcon icon;
    private bool initialized;
    public ParticleVisualizer FocusParticle { get; private set; }
    /*
     * Initialization
     */

    public override void InitializeSingleton()
    {
        // The guard lets Awake and any outside caller both request setup, while the base setup and
        // the first Close still run only once.
        if (this.initialized)
            return;

        this.initialized = true;
        base.InitializeSingleton();

        this.Close();
    }

    //Initializing Controller.
    private void Awake()
    {
        this.InitializeSingleton();
    }

    public void Open(ParticleVisualizer visualizer)
    {
        if (visualizer == null)
            return;
        this.FocusParticle = visualizer;
        this.CenterOnParticle(this.FocusParticle);
        this.graphicsRoot.gameObject.SetActive(true);
        this.icon.BuildParticle(visualizer.particleData);
        Debug.Log("[" + this + "] Opened Particle widget ");
    }

    public void Close()
    {
        this.graphicsRoot.gameObject.SetActive(false);
        Debug.Log("[" + this + "] Closed Particle widget ");
    }

    private void Update()
    {
        if(this.FocusParticle != null)
        {
            CenterOnParticle(FocusParticle);
        }
    }

    private void CenterOnParticle(ParticleVisualizer particle)
    {
        if (particle == null) return;

        // The offset is 0.3 plus the particle's local Y scale. A scale of (1, 2, 1) puts the
        // widget 2.3 units above the particle.
        this.transform.position = particle.transform.position + Vector3.up * 0.3f + Vector3.Scale(Vector3.up, particle.transform.localScale);
    }
}
