/*
 * Serializable record mixing string fields, ints such as music, money and heroexp, and two floats,
 * chest1 and chest2. It has no methods, so its strings are interpreted by code that reads it, and
 * a default instance holds null strings and zeros.
 */
using UnityEngine;

[System.Serializable]
public struct OrcChapterModel{
	public int id;
    public string name;
    public string vent;
    public string born_position;
    public string monster;
    public string position;
    public string heroicon;
    public string scene;
    public string camera_set;
    public string way_path;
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
