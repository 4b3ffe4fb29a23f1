/*
 * Serializable value type holding one skill record: timings, costs and speeds as floats, effect,
 * sound and target names as strings, and buff, energy, damage and heal numbers, several split into
 * an initial value and a per-level value.
 */
using UnityEngine;

[System.Serializable]
public struct OrcSkillModel {
    public int id;
    public string name;
    public int ui_show;
    public string type;
    public string sub_type;
    public string extra_param;
    public int action_index;
    public float delay;
    public float attack_cost;
    public float bullet_speed;
    public string target_type;
    public float cd_time;
    public float cast_idle_time;
    public string sound;
    public string skeleton_path;
    public string start_fx;
    public string move_fx;
    public string hit_fx;
    public string extra_fx;
    public string buff_target;
    /// <summary>
    /// buff_type is an int while buff_target and buff_prop_type are strings, so the buff fields mix
    /// number codes and text.
    /// </summary>
    public int buff_type;
    public string buff_prop_type;
    public string buff_fx;
    public float buff_time;
    public int buff_value;
    public float level_buff;
    public int immunity_buff;
    public int damage;
    public int add_sp;
    public int level_sp;
    public int steal_sp;
    public float level_steal_sp;
    public int add_hp;
    /// <summary>
    /// init_damage and level_damage, like init_heal and level_heal, are stored apart; the struct
    /// has no methods, so combining them is left to its readers.
    /// </summary>
    public float init_damage;
    public float level_damage;
    public int attack_type;
    public float init_heal;
    public float level_heal;
}
