/*
 * Serializable row with an id, int hero_model and is_enemy values, and desp text.
 */
using UnityEngine;

[System.Serializable]
public struct OrcNewGuideChatModel {
    public int id;
    public int hero_model;
    public int is_enemy;
    public string desp;
}
