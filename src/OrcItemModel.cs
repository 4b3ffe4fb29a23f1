/*
 * Serializable value type with the same id, name and int stat fields as OrcFumoModel, in the same
 * order, plus one string quality between name and lv; the two are separate types, so a field added
 * to one is not added to the other.
 */
using UnityEngine;

[System.Serializable]
public struct OrcItemModel {
    public int id;
    public string name;
    public string quality;
    public int lv;
    public int power;
    public int intelligence;
    public int agile;
    public int hp;
    public int attack;
    public int magic;
    public int armor;
    public int resistance;
    public int physicalcrit;
    public int arPenetration;
    public int magiccrit;
    public int ignore_resistance;
    public int blood;
    public int hit;
    public int dodge;
    public int hpRecovery;
    public int enRecovery;
    public int treatment;
    public int enReduce;
    public int defend_silence;
    public int skill_lv;

}
