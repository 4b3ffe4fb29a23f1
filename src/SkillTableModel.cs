/*
 * Serializable row where skillid is a string, not an int, beside an int atk.
 */
using UnityEngine;

[System.Serializable]
public struct SkillTableModel {
	public int id;
	public string skillid;
	public int atk;
}
