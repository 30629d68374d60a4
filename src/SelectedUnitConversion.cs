/*
 * Converts a temperature stored in Celsius into the scale held in data.temperatureScale and
 * returns the matching unit symbol, so values stay in Celsius and are converted only for display.
 * Density has a single unit, so its symbol is a fixed constant.
 */
using UnityEngine;
using static GameConfig;
using static UnitConversion;
using UnityEngine.Serialization;

public static class SelectedUnitConversion
{
    public const string symbolDegreesCelsius = "\u00B0C";
    public const string symbolDegreesFahrenheit = "\u00B0F";
    public const string symbolDegreesKelvin = "\u00B0K";

    public const string symbolDensity = "kg/m³";

    public static float GetTemperature(float tempInCelsius)
    {
        // An unknown scale falls back to Celsius here and in GetTemperatureSymbol, so the returned
        // value and the symbol always describe the same scale.
        switch(data.temperatureScale)
        {
            case TemperatureScale.Celsius:
            return tempInCelsius;

            case TemperatureScale.Fahrenheit:
            // For example, 100 under the Fahrenheit scale returns whatever CelsiusToFahrenheit
            // gives for 100.
            return CelsiusToFahrenheit(tempInCelsius);

            case TemperatureScale.Kelvin:
            return CelsiusToKelvin(tempInCelsius);

            default:
            return tempInCelsius;
        }
    }

    public static string GetTemperatureSymbol()
    {       
        switch(data.temperatureScale)
        {
            case TemperatureScale.Celsius:
            return symbolDegreesCelsius;

            case TemperatureScale.Fahrenheit:
            return symbolDegreesFahrenheit;

            case TemperatureScale.Kelvin:
            return symbolDegreesKelvin;

            default:
            return symbolDegreesCelsius;
        }
    }

    public static string GetDensitySymbol()
    {
        return symbolDensity;
    }
}
