/*
 * Serializable record of an integer id and four float values, three of them skill_ figures.
 */
using System;

[System.Serializable]
public struct BattleRatioModel
{
	public int		id;
	public float 	value;
	public float 	skill_value;
	public float 	skill_value_correction;
	public float 	skill_all_value;
}
