/*
 * Serializable value type of one record: strings such as battles, monstershow, award and
 * serveraward, and ints for prefab, scene, money, strength and loseenergy, all zero or null by
 * default.
 */
using UnityEngine;

[System.Serializable]
public struct SecretModel {
	public int id;
    public string stage_name;
    public string battles;
    public int prefab;
    public int scene;
    public int btn_model;
    public string monstershow;
    public string award;
    public string serveraward;
    public int money;
    public int awardchest;
    public int strength;
    public int loseenergy;
	
}
