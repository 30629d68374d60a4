// This class provides static methods for common unit conversions, such
// as between metric and imperial lengths and between temperature scales.
public class UnitConversion {
	public enum UnitSystem{
		Metric,
		Imperial,
	}

	public enum TemperatureScale{
		Celsius,
		Fahrenheit,
		Kelvin
	}

	/// <summary>
	/// 2.54, 0.3048 and 0.9144 are exact definitions. Float division still makes round trips
	/// inexact.
	/// </summary>
	public static float InchToCm(float inch)
	{
		return inch * 2.54f;
	}
	
	public static float CmToInch(float cm)
	{
		return cm / 2.54f;
	}
	
	public static float FeetToM(float feet)
	{
		return feet * 0.3048f;
	}
	
	public static float MToFeet(float m)
	{
		return m / 0.3048f;
	}
	
	public static float MToYards(float m)
	{
		return m / 0.9144f;	
	}
	
	public static float YardsToM(float yards)
	{
		return yards * 0.9144f;
	}
	
	/// <summary>
	/// 3.6 is 3600 s per hour over 1000 m per km, so 10 m/s gives 36 km/h.
	/// </summary>
	public static float MeterPerSecondToKmPerHour(float mPerS)
	{
		return mPerS * 3.6f;
	}
	
	public static float KmToMiles(float km)
	{
		// This factor is rounded, so 100 km gives about 62.1371 miles.
		return km * 0.621371f;
	}

	/// <summary>
	/// Converts temperature from Celcius to Fahrenheit
	/// </summary>
	/// <returns> A float value in Fahrenheit</returns>
	/// <param name="celsius"> A float value in Celsius </param>
	public static float CelsiusToFahrenheit (float celsius) {
		// 100 °C gives 212 °F. No conversion clamps values below absolute zero.
		return (celsius * 1.8f + 32);
	}

	/// <summary>
	/// Converts temperature from Celcius to Kelvin
	/// </summary>
	/// <returns> A float value in Kelvin</returns>
	/// <param name="celsius"> A float value in Celsius</param>
	public static float CelsiusToKelvin (float celsius) {
		return (celsius + 273.15f);
	}

	/// <summary>
	/// Converts temperature from Fahrenheit to Celcius
	/// </summary>
	/// <returns> A float value in Celcius </returns>
	/// <param name="fahrenheit"> A float value in Fahrenheit </param>
	public static float FahrenheitToCelsius (float fahrenheit) {
		return ((fahrenheit - 32) * (5f / 9f));
	}

	/// <summary>
	/// Converts temperature from Fahrenheit to Kelvin
	/// </summary>
	/// <returns> A float value in Kelvin </returns>
	/// <param name="fahrenheit"> A float value in Fahrenheit </param>
	public static float FahrenheitToKelvin (float fahrenheit) {
		// 32 °F gives 491.67 * 5/9 = 273.15 K.
		return ((fahrenheit + 459.67f) * (5f / 9f));
	}

	/// <summary>
	/// Converts temperature from Kelvin to Celsius
	/// </summary>
	/// <returns> A float value in Celsius </returns>
	/// <param name="kelvin"> A float value in Kelvin </param>
	public static float KelvinToCelsius (float kelvin) {
		return (kelvin - 273.15f);
	}

	/// <summary>
	/// Converts temperature from Kelvin to Fahrenheit
	/// </summary>
	/// <returns> A float value in Fahrenheit </returns>
	/// <param name="kelvin"> A float value in Kelvin </param>
	public static float KelvinToFahrenheit (float kelvin) {
		// 0 K gives -459.67 °F, which matches the offset in FahrenheitToKelvin.
		return (kelvin * 1.8f - 459.67f);
	}

}
