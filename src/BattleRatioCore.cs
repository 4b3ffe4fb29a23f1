/*
 * Reads rows of the battle ratio table by skill level; each static getter looks up the row for
 * that level and returns one of its columns.
 */
using UnityEngine;

/**
 * 战斗系数加成
 * */
public class BattleRatioCore : Singleton<BattleRatioCore>
{
	/**
	 * 取得战队系数加成
	 * */
	public static float GetSkillAllValue(int skillLv)
	{
		return CTable<int, BattleRatioModel, BattleRatioList>.Find(skillLv).skill_all_value;
	}
	
	/**
	 * 取得战队品阶加成
	 * */
	public static float GetSkillValueCorrection(int skillLv)
	{
		return CTable<int, BattleRatioModel, BattleRatioList>.Find(skillLv).skill_value_correction;
	}
	
	/**
	 * 取得战队品阶加成
	 * */
	public static float GetSkillValue(int skillLv)
	{
		return CTable<int, BattleRatioModel, BattleRatioList>.Find(skillLv).skill_value;
	}

	/*
	 * 取得职业品阶
	 * */
	public static float GetValue(int skillLv)
	{
		return CTable<int, BattleRatioModel, BattleRatioList>.Find(skillLv).value;
	}

	/// <summary>
	/// Returns the whole row, so a caller needing several columns does one lookup rather than one
	/// per getter.
	/// </summary>
	public static BattleRatioModel GetModel(int skillLv)
	{
		BattleRatioModel ratioModel = CTable<int, BattleRatioModel, BattleRatioList>.Find(skillLv);
		return ratioModel;
	}
}
