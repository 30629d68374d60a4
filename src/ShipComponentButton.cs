/*
 * Holds a label set from a localisation key, and the Button that it finds on first use and caches.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ShipComponentButton : MonoBehaviour {

    Button button;

    public Text label;
    
    public Button Button {
        get {
            if (button == null) {
                button = GetComponent<Button>();
            }
            return button;
        }
    }

    public void SetTextKey(string textKey)
    {
        label.text = I2.Loc.LocalizationManager.GetTranslation(textKey);
    }
}
