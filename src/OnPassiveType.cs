/*
 * Enum whose last member is None, so its default zero value is InitProperty, not None.
 */
using UnityEngine;

public enum OnPassiveType
{
    InitProperty,
    OnStartBattle,
    OnMonsterOut,
    OnNormalSkill,
    None
}
