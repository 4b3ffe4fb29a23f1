using UnityEngine;
/// <summary>
/// Rank类型
/// </summary>
public enum RankType
{
    /// <summary>
    /// 空
    /// </summary>
    Null,
}
