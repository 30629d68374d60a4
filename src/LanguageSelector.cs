/*
 * Base for language pickers that hand the chosen language code to a callback.
 */
using System;
using UnityEngine;

public abstract class LanguageSelector : MonoBehaviour
{
    public abstract void OpenSelector(Action<string> languageCodeCallback);
}
