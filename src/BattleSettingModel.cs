/*
 * Serializable record of an id and eight integer battle settings, such as pause and time.
 */
using System;

[System.Serializable]
public struct BattleSettingModel
{
	public int id;
	public int pause;
	public int time;
	public int title;
	public int blood;
	public int gold;
	public int chest;
	public int auto_battle;
	public int close_time;
}
