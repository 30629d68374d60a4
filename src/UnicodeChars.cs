/*
 * Holds named single-symbol strings written as Unicode escapes; the last two use \U escapes, which
 * yield surrogate pairs.
 */
using UnityEngine;

public static class UnicodeChars
{
    public static readonly string triangleUpBlack   = "\u25B2";
    public static readonly string triangleDownBlack   = "\u25BC";
	public static readonly string xMark = "\u2613";
    public static readonly string squaredArrowUp = "\U0001F839";
    public static readonly string squaredArrowDown = "\U0001F83B";
}
