/*
 * Serializable value type describing one hero record: model and icon names as strings, attack,
 * alert and move distances and timings as floats, base stats as ints, and skill orders, growth and
 * equipment data as strings left unparsed.
 */
using UnityEngine;

[System.Serializable]
public struct OrcHeroModel {
    public int id;
    public string name;
    public string model;
    public int type;
    public string ancient_model;
    public string dota_reference;
    public string battle_head_icon;
    public float attack_distance;
    public float da_distance;
    public string skill_list;
    public string passive_skill;
    public string init_skill_order;
    public string loop_skill_order;
    public float alert_distance;
    public float attack_interval;
    public int can_move;
    public float move_speed;
    public string die_sound;
    public int power;
    public int intelligence;
    public int agile;
    public int hp;
    public int attack;
    public int magic;
    public int armor;
    public int resistance;
    public int physicalcrit;
    /// <summary>
    /// blood is an int while level_blood beside it is a float, so the two cannot be mixed without a
    /// conversion.
    /// </summary>
    public int blood;
    public float level_blood;
    public string power_growth;
    public string intelligence_growth;
    public string agile_growth;
    /// <summary>
    /// The twelve equip_quality fields, numbered 1 to 12, are separate members rather than an
    /// array, so code cannot loop over them by index and adding a thirteenth means adding a new
    /// field.
    /// </summary>
    public string equip_quality1;
    public string equip_quality2;
    public string equip_quality3;
    public string equip_quality4;
    public string equip_quality5;
    public string equip_quality6;
    public string equip_quality7;
    public string equip_quality8;
    public string equip_quality9;
    public string equip_quality10;
    public string equip_quality11;
    public string equip_quality12;

    

}
