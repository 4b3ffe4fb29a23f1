/*
 * Three-way category with None first, so a default MonsterType is None.
 */
using UnityEngine;

public enum MonsterType {
    None,
    Normal,
    Boss
}
