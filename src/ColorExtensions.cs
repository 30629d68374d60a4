using System.Globalization;
using UnityEngine;

public static class ColorExtensions
{
	/// <summary>
	/// A copy of the color with its alpha replaced.
	/// </summary>
	public static Color aSet(this Color color, float a)
	{
		color.a = a;
		return color;
	}

	/// <summary>
	/// Opaque color from an "RRGGBB" hex string; a leading '#' is allowed.
	/// </summary>
	public static Color FromHex(string hex)
	{
		hex = hex.TrimStart('#');
		int r = int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		int g = int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		int b = int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		return new Color(r / 255f, g / 255f, b / 255f, 1f);
	}
}
