/*
 * Serializable record of int vip, icon, debris and number values with a debris_name string.
 */
using UnityEngine;

[System.Serializable]
public struct PlayerHeadFrameModel {
	public int id;
	public int vip;
    public int icon;
    public int debris;
    public string debris_name;
    public int number;
}
