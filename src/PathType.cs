using UnityEngine;

/// <summary>
/// 移动方式枚举
/// </summary>
public enum PathType
{
    /// <summary>
    /// Line is 0 and is the default.
    /// </summary>
    Line,
    Bizier //贝塞尔
}
