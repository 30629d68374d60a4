/*
 * Turns resource tag values into display strings using parser functions registered per tag key in
 * a static dictionary. Keys without a parser, such as metal or magnetic, show their raw value.
 * Temperatures pass through the selected unit conversion and get its symbol appended, densities
 * are only rounded, and phases become localized words.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ResourceTagUtility
{
    // These need to match the values defined on the resource tags.
    public const string MeltingPoint = "meltingpoint";
    public const string Magnetic = "magnetic";
    public const string NonFerrous = "nonferrous";
    public const string Metal = "metal";
    public const string DamageTemperature = "damagetemperature";
    public const string Density = "density";
    public const string Dissolvable = "dissolvable";
    public const string BoilingPoint = "boilingpoint";
    public const string Phase = "phase";

    private static Dictionary<string, System.Func<Resource.ResourceTag, string>> parserDictionary;

    static ResourceTagUtility()
    {
        parserDictionary = new Dictionary<string, System.Func<Resource.ResourceTag, string>>();
        parserDictionary.Add(MeltingPoint, ParseTemperature);
        parserDictionary.Add(DamageTemperature, ParseTemperature);
        parserDictionary.Add(Density, ParseDensity);
        parserDictionary.Add(BoilingPoint, ParseTemperature);
        parserDictionary.Add(Phase, ParsePhase);
    }

    public static string GetStyledTagValueString(Resource.ResourceTag tag)
    {
        if (tag == null || string.IsNullOrEmpty(tag.key))
        {
            Debug.LogError("Tag was null or had null/empty key.");
            return string.Empty;
        }

        // A null or empty value is returned as it is, without parsing.
        if (string.IsNullOrEmpty(tag.value))
        {
            return tag.value;
        }

        if (parserDictionary.ContainsKey(tag.key))
        {
            var parseFunc = parserDictionary[tag.key];
            if (parseFunc != null)
            {
                return parseFunc(tag);
            }
        }
        return tag.value;
    }

    private static string ParseTemperature(Resource.ResourceTag tag)
    {
        // Converted to the selected unit, rounded to a whole number, then followed by a space and
        // the unit symbol.
        return Mathf.RoundToInt(SelectedUnitConversion.GetTemperature(tag.GetValueAsFloat(-1))).ToString() + " " + SelectedUnitConversion.GetTemperatureSymbol();
    }

    private static string ParseDensity(Resource.ResourceTag tag)
    {
        // Density is rounded but not converted; only the symbol comes from the selected unit
        // setting.
        return Mathf.RoundToInt(tag.GetValueAsFloat(1)).ToString() + " " + SelectedUnitConversion.GetDensitySymbol();
    }

    private static string ParsePhase(Resource.ResourceTag tag)
    {
        switch ((ResourcePhase)tag.GetValueAsInt(0))
        {
            case ResourcePhase.Solid:
                return I2.Loc.LocalizationManager.GetTranslation("tag_solid");
            case ResourcePhase.Liquid:
                return I2.Loc.LocalizationManager.GetTranslation("tag_liquid");
            // Any phase value other than Solid or Liquid displays as solid.
            default:
                return I2.Loc.LocalizationManager.GetTranslation("tag_solid");
        }
    }
}
