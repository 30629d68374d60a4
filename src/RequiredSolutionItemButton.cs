/*
 * Fills an item button, applying one color to the icon, border and caption alike.
 */
using UnityEngine;
using UnityEngine.UI;

public class RequiredSolutionItemButton : MonoBehaviour
{
    public Image icon = null;
    public Image border = null;
    public Text text = null;

    public void SetData(Sprite sprite, Color color, string bottomText)
    {
        icon.sprite = sprite;
        icon.color = color;
        border.color = color;
        text.color = color;
        text.text = bottomText;
    }
}
