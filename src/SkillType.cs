using UnityEngine;

/// <summary>
/// 技能类型
/// </summary>
[System.Serializable]
public enum SkillType {
    /// <summary>
    /// None is 0. The rest follow 1 to 6, so this enum is serializable by number.
    /// </summary>
    None,
    /// <summary>
    /// 大招
    /// </summary>
    BigSkill,
    /// <summary>
    /// 小技
    /// </summary>
    Skill,
    /// <summary>
    /// 普通攻击
    /// </summary>
    Attack,
    /// <summary>
    /// 被动技能需要
    /// </summary>
    PassiveSkill,
    /// <summary>
    /// 光环
    /// </summary>
    Halo,
    /// <summary>
    /// 辅助技能
    /// </summary>
    HelpSkill
}
