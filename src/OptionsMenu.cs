/*
 * Options screen for music and effects volume, temperature units, language and save deletion.
 * Start copies the saved values from GameConfig.data into the controls and applies the volumes to
 * audio. It then attaches listeners, so each later change is applied, written back and saved at
 * once, and plays the AI core activity animation. Deleting data is passed to the injected
 * InGameUI, which shows the confirmation.
 */
using ALTALIA.Save;
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour
{
    [SerializeField]
	private Slider sliderMusic;
    [SerializeField]
	private Slider sliderEffects;
    [SerializeField]
	private Button btnMetric;
    [SerializeField]
	private Button btnImperial;
    [SerializeField]
    private Button btnLanguage;
    [SerializeField]
    private Button btnDeleteData;
    [SerializeField]
	private AICoreUVPanner aICoreUVPanner;
	public Color colSelected = Color.white;
    public Color colDeselected = Color.black;

    private InGameUI inGameUI;

    private void Start()
	{
		btnMetric.onClick.AddListener(SelectMetric);
		btnImperial.onClick.AddListener(SelectImperial);

		// The slider values are set before their listeners are attached, so loading does not save
		// again or play the animation.
		sliderMusic.value = GameConfig.data.volumeMusic;
		sliderEffects.value = GameConfig.data.volumeEffects;
		SyrotiaAudio.SetVolume(AudioMixerGroupType.Music, GameConfig.data.volumeMusic);
		SyrotiaAudio.SetVolume(AudioMixerGroupType.Effects, GameConfig.data.volumeEffects);
		// The unit buttons show the saved temperature scale.
		bool metric = GameConfig.data.temperatureScale == UnitConversion.TemperatureScale.Celsius;
		btnMetric.image.color = metric ? colSelected : colDeselected;
		btnImperial.image.color = metric ? colDeselected : colSelected;

		sliderMusic.onValueChanged.AddListener(UpdateMusicVolume);
		sliderEffects.onValueChanged.AddListener(UpdateEffectsVolume);

        btnDeleteData.onClick.AddListener(ShowRestartGamePopup);
        btnLanguage.onClick.AddListener(OnLanguageButtonClick);
	}

	/// <summary>
	/// InGameUI must be injected before the delete button is clicked, or the popup call has no
	/// target.
	/// </summary>
	[SimpleInject(DependencyHierarchyType.DefaultGame)]
	public void ReceiveDependencies(InGameUI inGameUI)
	{
		this.inGameUI = inGameUI;
	}

	private void ShowRestartGamePopup()
	{
		inGameUI.PromptDeleteSavePopup();
	}

    /// <summary>
    /// Metric stores Celsius and Imperial stores Fahrenheit; both recolour the pair so only the
    /// chosen one looks selected.
    /// </summary>
    public void SelectMetric()
	{
		btnMetric.image.color = colSelected;
		btnImperial.image.color = colDeselected;
        GameConfig.data.temperatureScale = UnitConversion.TemperatureScale.Celsius;
        GameConfig.Save();
		PlayAICoreAnim();
	}

	public void SelectImperial()
	{
		btnMetric.image.color = colDeselected;
		btnImperial.image.color = colSelected;
        GameConfig.data.temperatureScale = UnitConversion.TemperatureScale.Fahrenheit;
        GameConfig.Save();
        PlayAICoreAnim();
	}

	/// <summary>
	/// Runs on every slider change, so dragging saves the config at each step.
	/// </summary>
	public void UpdateMusicVolume(float val)
	{
		SyrotiaAudio.SetVolume(AudioMixerGroupType.Music, val);
        GameConfig.data.volumeMusic = val;
        GameConfig.Save();
        PlayAICoreAnim();
	}

	public void UpdateEffectsVolume(float val)
	{
		SyrotiaAudio.SetVolume(AudioMixerGroupType.Effects, val);
        GameConfig.data.volumeEffects = val;
        GameConfig.Save();
	    PlayAICoreAnim();
	}

    private void OnLanguageButtonClick()
    {
        PopupCanvas.use.ShowLanguageSelector();
        PlayAICoreAnim();
    }

    private void PlayAICoreAnim()
    {
        aICoreUVPanner.PlayActivityAnim();
    }
}
