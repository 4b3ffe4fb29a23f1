/*
 * Serializable record holding an id, a numeric type and an award string.
 */
using System;

[Serializable]
public struct AwardModel
{
	public int id;
	public int type;
	public string award;
}
