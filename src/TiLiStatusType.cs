using UnityEngine;

/// <summary>
/// 体力提示类型
/// </summary>
public enum TiLiStatusType
{
    /// <summary>
    /// 没用
    /// </summary>
    Null,
}
