using UnityEngine;

/// <summary>
///  菜单排列方式
/// </summary>
public enum TabMenuArrangement {
    /// <summary>
    /// 横
    /// </summary>
    Horizontal,
    /// <summary>
    /// 竖
    /// </summary>
    Vertical
}
