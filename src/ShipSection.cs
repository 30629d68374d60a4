using UnityEngine;
using I2.Loc;

// This is a ScriptableObject. View the GameStateManager prefab to see how it's used.
// This is an asset, which can be created and saved in the Editor.
// Create one of these via 'Assets/Create/Project/ShipSection'
[CreateAssetMenu(menuName = "Project/ShipSection", fileName = "New ShipSection")]
public class ShipSection : ScriptableObject
{
    public bool hidden;
    /// <summary>
    /// Names the scene this section loads. The empty default means no scene is set.
    /// </summary>
    public string sceneName = string.Empty;
    public string sectionNameLocalizationKey = string.Empty;

    public int sortingPriority;

    public Sprite sectionIcon;
    public Sprite sectionDefaultVideoFeed;

    public GameStateManager.GameStateType entryState;

    /// <summary>
    /// Looks up the key each time it is read, so a language change is reflected without any
    /// caching.
    /// </summary>
    public string LocalizedName { get { return LocalizationManager.GetTranslation(sectionNameLocalizationKey); } }
}
