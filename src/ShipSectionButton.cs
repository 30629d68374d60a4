/*
 * Only holds references to a button and three images for other code to set.
 */
using UnityEngine.UI;

public class ShipSectionButton : UnityEngine.MonoBehaviour
{
    public Button button;

    public Image videoFeed;

    public Image border;

    public Image icon;
}
