/*
 * Serializable record of int type codes and an is_percent int, with float init_value and
 * level_value.
 */
using UnityEngine;

[System.Serializable]
public struct OrcPassiveSkillModel {
    public int id;
    public string name;
    public int type;
    public int target_type;
    public int is_percent;
    public float init_value;
    public float level_value;
}
