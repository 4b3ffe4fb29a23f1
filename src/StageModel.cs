/*
 * Serializable stage record sharing most of OrcChapterModel's fields, but with a battles string in
 * place of born_position, monster, position, camera_set and way_path, and scene as an int rather
 * than a string.
 */
using UnityEngine;

[System.Serializable]
public struct StageModel{
	public int id;
    public string name;
    public string vent;
    public string battles;
    public string heroicon;
    public int scene;
    public int music;
    public string stageicon;
    public string monstershow;
    public string award;
    public string serveraward_first;
    public string serveraward;
    public int fragment;
    public int award2;
    public int money;
    public string path;
    public float chest1;
    public float chest2;
    public int winenergy;
    public int loseenergy;
    public int heroexp;
    public string plot;
	
}
