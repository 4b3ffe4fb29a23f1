using UnityEngine;

/// <summary>
/// 藏宝屋提示类型
/// </summary>
public enum TowerStatusType {
    /// <summary>
    /// 没用
    /// </summary>
    None,
    /// <summary>
    /// 打开藏宝屋的战斗对话框
    /// </summary>
    OpenTower,
    /// <summary>
    /// 打开宝箱
    /// </summary>
    OpenBox,
    /// <summary>
    /// 打开宝箱
    /// </summary>
    OpenNullBox,
    /// <summary>
    /// 打开宝箱
    /// </summary>
    Fail
}
