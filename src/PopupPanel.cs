/*
 * Base class for the panels held by PopupCanvas. By default, open, close and remove only show or
 * hide the GameObject.
 */
using UnityEngine;

public abstract class PopupPanel : MonoBehaviour
{
    public abstract void InitializePanel(PopupCanvas parentCanvas);

    public virtual void OpenPanel()
    {
        gameObject.SetActive(true);
    }

    public virtual void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnRemovePanel()
    {
        gameObject.SetActive(false);
    }
}
