using UnityEngine;

/// <summary>
/// 城门之战提示类型
/// </summary>
public enum PvpEntrancesType
{
    /// <summary>
    /// Null is the only member and equals 0.
    /// </summary>
    Null,
}
