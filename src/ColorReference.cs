/*
 * Holds two shared colors, named for better and worse score display.
 */
using UnityEngine;

public static class ColorReference
{
	public static Color colorBetterScore = new Color (0.007843138f, 0.8745098f, 0.40784314f, 1f);
	public static Color colorWorseScore = new Color (0.83137256f, 0.28627452f, 0.08627451f, 1f);
}
