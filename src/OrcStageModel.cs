/*
 * Serializable record of an id, an is_auto_skill int and six strings such as map_name, way_path
 * and enemy_position.
 */
using UnityEngine;

[System.Serializable]
public struct OrcStageModel {
	public int id;
	public string map_name;
	public string usage;
	public int is_auto_skill;
	public string camera_set;
	public string way_path;
    public string born_position;
    public string enemy_position;

	
}
