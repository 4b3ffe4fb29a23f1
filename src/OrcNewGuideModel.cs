/*
 * Serializable value type of an id and nine strings: map_name, camera_set, way_path, then three
 * hero strings each followed by its position string; nothing here checks the pairs match.
 */
using UnityEngine;

[System.Serializable]
public struct OrcNewGuideModel {
    public int id;
    public string map_name;
    public string camera_set;
    public string way_path;
    public string init_heros;
    public string init_hero_pos;
    public string maifu_heros;
    public string maifu_hero_pos;
    public string last_heros;
    public string last_heros_pos;
    

}
