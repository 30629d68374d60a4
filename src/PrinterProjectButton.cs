/*
 * Holds references to a project button's Button, icon and border images.
 */
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class PrinterProjectButton : MonoBehaviour
{
    public Button button;
    public Image icon;
    public Image border;
}
