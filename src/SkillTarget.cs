using UnityEngine;

/// <summary>
/// 技能目标类型
/// </summary>
public enum SkillTarget {
    /// <summary>
    /// No member equals 0, so a default value matches neither Self nor Enemy.
    /// </summary>
    Self = 1,
    Enemy = 2
}
