using UnityEngine;

/// <summary>
/// 藏宝屋地图按钮类型
/// </summary>
public enum TowerMapTyp
{
    /// <summary>
    /// None is the only member and equals 0.
    /// </summary>
    None
}
