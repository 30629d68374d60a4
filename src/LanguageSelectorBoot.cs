/*
 * Provides the language-choice step of the setup sequence. OnStateInitialize stores the sequence
 * and hides the panel. OnStateEnter shows the panel, sets the header and rebuilds one button per
 * language. A click highlights that button and, while the callback is set, applies the language to
 * I2 Localization, reports it to analytics and shows its name in the header. OnStateExit drops the
 * callback and hides the panel.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelectorBoot : LanguageSelector, SetupSequence.ISetupSequenceState
{
	[SerializeField]
	private Button languageButtonPrefab = null;

	private Action<string> languageCodeCallback = null;

	private Dictionary<string, Button> buttons = new Dictionary<string, Button>();
	private SetupSequence setupSequence;

	public void OnStateInitialize(SetupSequence setupSequence)
	{
		gameObject.SetActive(false);
		this.setupSequence = setupSequence;
	}

	public void OnStateEnter()
	{
		gameObject.SetActive(true);
		setupSequence.ChangeHeaderLocalized("setup_setsystemlanguage");
		OpenSelector(OnLanguageSelected);
	}

	public void OnStateUpdate()
	{
	}

	public void OnStateExit()
	{
		// With the callback cleared, any later click only moves the highlight.
		languageCodeCallback = null;
		gameObject.SetActive(false);
	}

	public SetupSequence.SetupStateType StateType
	{
		get
		{
			return SetupSequence.SetupStateType.LanguageSelector;
		}
	}

	public override void OpenSelector(Action<string> languageCodeCallback)
	{
		BuildSelector();
		gameObject.SetActive(true);
		this.languageCodeCallback = languageCodeCallback;
	}

	private void OnLanguageSelected(string languageCode)
	{
		I2.Loc.LocalizationManager.CurrentLanguageCode = languageCode;
		GameAnalytics.LanguageChange(languageCode);
		setupSequence.ChangeHeaderDirect(I2.Loc.LocalizationManager.GetLanguageFromCode(languageCode, true));
	}

	private void BuildSelector()
	{
		// The prefab stays hidden as a template; only its clones are shown.
		languageButtonPrefab.gameObject.SetActive(false);

		// Buttons from an earlier opening are destroyed so that reopening does not duplicate them.
		foreach (Button languageButton in buttons.Values)
		{
			Destroy(languageButton.gameObject);
		}
		buttons.Clear();

		var supportLanguages = I2.Loc.LocalizationManager.GetAllLanguages(true);
		var supportLanguageCodes = I2.Loc.LocalizationManager.GetAllLanguagesCode(true, true);
		int NOT_SUPPORT_LANGUAGES = 3;
		supportLanguages.Add("Français");
		supportLanguages.Add("Deutsch");
		supportLanguages.Add("Español");
		supportLanguageCodes.Add("fr");
		supportLanguageCodes.Add("de");
		supportLanguageCodes.Add("es");
		int count = 0;
		for (int index = 0; index < supportLanguages.Count; ++index)
		{
			var language = supportLanguages[index];
			// Names and codes are paired by index, so both lists must keep the same length and
			// order.
			var languageCode = supportLanguageCodes[index];
			var languageButton = languageButtonPrefab.InstantiateUnderSameParent();
			languageButton.GetComponentInChildren<Text>().text = language;
			// Entries are greyed out by position. The last three, which are the three appended
			// above, get no click handler and half-alpha text. With 5 I2 languages, indices 0 to 4
			// are clickable and 5 to 7 are not.
			if (count < supportLanguages.Count - NOT_SUPPORT_LANGUAGES)
			{
				languageButton.interactable = true;
				languageButton.onClick.AddListener(() =>
				{
					DoButtonCallBack(languageCode);
				});
			}
			else
			{
				languageButton.interactable = false;
				Text text = languageButton.GetComponentInChildren<Text>(true);
				text.color = text.color.aSet(0.5f);
			}
			languageButton.gameObject.SetActive(true);
			buttons.Add(languageCode, languageButton);
			++count;
		}
		UpdateSelection(I2.Loc.LocalizationManager.CurrentLanguageCode);
	}

	private void UpdateSelection(string languageCode)
	{
		foreach (var kvp in buttons)
		{
			kvp.Value.transform.Find("Selection").gameObject.SetActive(kvp.Key == languageCode);
		}
	}

	private void DoButtonCallBack(string languageCode)
	{
		UpdateSelection(languageCode);
		if (languageCodeCallback != null) languageCodeCallback(languageCode);
	}

}
