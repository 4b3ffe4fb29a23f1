/*
 * Serializable row with a name, an int lv and a translation_name string.
 */
using UnityEngine;

[System.Serializable]
public struct SystemModuleModel {
	public int id;
    public string name;
    public int lv;
    public string translation_name;
}
