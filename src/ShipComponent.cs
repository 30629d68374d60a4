/*
 * Describes a buildable ship part: its icon, the object to print, its localisation key and its
 * scan position. Progress is stored in the save data under the asset's name. The part is printable
 * only while its state is Unlocked, and OnWasBuilt marks it Repaired and saves at once.
 */
using ALTALIA.Save;
using UnityEngine;

[CreateAssetMenu(fileName = "ShipComponent", menuName = "Project/ShipComponent", order = 1)]
public class ShipComponent : ScriptableObject, IPrintableObject
{
    public Sprite icon;
    public GameObject objectToBuild;
    public string localisationKey = string.Empty;
    public Vector2 scanPostion = Vector2.zero;

    public string LocalizedName
    {
        get
        {
            return I2.Loc.LocalizationManager.GetTranslation(localisationKey);
        }
    }

    public GameObject GetPrintableGameObject()
    {
        return objectToBuild;
    }

    public Sprite GetIcon()
    {
        return icon;
    }

    public string GetLocalizationKeyForPrinter()
    {
        return localisationKey;
    }

    public void OnWasBuilt()
    {
        GameSave.data.gameProgressData.SetProgressState(this.name, GameProgressData.GameProgressState.Repaired);
        GameSave.Save();
    }

    public bool GetIsCurrentlyPrintable()
    {
        return GameSave.data.gameProgressData.GetProgressState(this.name) == GameProgressData.GameProgressState.Unlocked;
    }
}
