using UnityEngine;

/// <summary>
/// 关卡类型
/// </summary>
public enum StageType{
    /// <summary>
    /// None is 0 and Team is 3.
    /// </summary>
    None,
    /// <summary>
    /// 一般的
    /// </summary>
    Normal,
    /// <summary>
    /// 高级的
    /// </summary>
    Hight,
    Team
}
