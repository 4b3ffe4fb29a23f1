/*
 * Numeric language codes; EN has no initializer, so it is 0.
 */
using UnityEngine;

public class LangeuageID
{
	public static readonly int CHN = 1;
	public static readonly int EN;
	public static readonly int JPN = 2;
	public static readonly int KOR = 3;
	public static readonly int THA = 4;
}
