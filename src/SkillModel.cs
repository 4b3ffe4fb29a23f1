/*
 * Serializable row with name, describe and icon strings plus an int unlock value.
 */
using UnityEngine;

/// <summary>
/// 技能条
/// </summary>
[System.Serializable]
public struct SkillModel {
	public int id;
	public string name;
	public string describe;
	public string icon;
    public int unlock;
}
