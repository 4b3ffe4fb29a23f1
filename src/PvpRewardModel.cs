/*
 * Serializable row whose range and award are both strings, left unparsed by this struct.
 */
using UnityEngine;

[System.Serializable]
public struct PvpRewardModel {
	public int id;
	public string range;
    public string award;
}
