/*
 * Shows a caption string on the effect's serialized Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyUseEffect : MonoBehaviour
{
    [SerializeField]
    private Text text;

    public void SetText(string textToShow)
    {
        text.text = textToShow;
    }
}
