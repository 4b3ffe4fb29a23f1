/*
 * Serializable row holding an int score with icon_name, name and an int reward_hammer.
 */
using UnityEngine;

[System.Serializable]
public struct PvpScoreModel {
    public int id;
    public int score;
    public string icon_name;
    public string name;
    public int reward_hammer;
}
