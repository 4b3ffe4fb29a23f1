using UnityEngine;

/// <summary>
/// 活动类型
/// </summary>
public enum TurntableType
{
    /// <summary>
    /// None is 0 and Purple is 3.
    /// </summary>
    None,  
    /// <summary>
    /// 绿钱
    /// </summary>
    Green,
    /// <summary>
    /// 蓝钱
    /// </summary>
    Blue,
    /// <summary>
    /// 紫钱
    /// </summary>
    Purple,
}
