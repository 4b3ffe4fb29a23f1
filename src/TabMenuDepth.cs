using UnityEngine;

/// <summary>
/// 菜单Depth设置
/// </summary>
public enum TabMenuDepth {
    /// <summary>
    /// 上下切换
    /// </summary>
    TopBottomSwitch,
    /// <summary>
    /// 一直在上
    /// </summary>
    AlwaysTop,
    /// <summary>
    /// 一直在下
    /// </summary>
    AlwaysBottom
}
