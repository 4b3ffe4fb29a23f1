/*
 * Serializable value type of an int id plus six string fields, none parsed here; a default
 * instance holds null strings.
 */
using UnityEngine;

[System.Serializable]
public struct OrcBossModel {
    public int id;
    public string born_position;
    public string monster;
    public string position;
    public string scene;
    public string camera_set;
    public string way_path;

}
