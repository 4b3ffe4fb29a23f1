/*
 * Serializable value type bundling one record of numeric stats with a few string fields, so
 * Unity's serializer can store it as a plain row of values.
 */
using UnityEngine;

[System.Serializable]
public struct MonsterModel{
	public int id;
    public int hero;
    public int fighting;
    public int lv;
    public int star;
    public int quality;
    /// <summary>
    /// skilllist and skilllv are kept as plain strings; this struct has no methods, so any
    /// splitting into entries happens in code that reads it.
    /// </summary>
    public string skilllist;
    public string skilllv;
    public int type;
    public int halo;
    public string immunity;
    public string name;
    public int position;
    public int money;
    public int blood_fragment;
    public int power;
    public int intelligence;
    public int agile;
    public int hp;
    public int attack;
    public int magic;
    public int armor;
    public int resistance;
    public int physicalcrit;
    public int magiccrit;
    public int hp_recovery;
    public int en_recovery;
    public int ar_penetration;
    public int re_penetration;
    public int hit;
    public int dodge;
    public int blood;
    /// <summary>
    /// treatment and en_reduce are the only float fields; every other stat is an int, so fractional
    /// values fit only in these two.
    /// </summary>
    public float treatment;
    public float en_reduce;
}
