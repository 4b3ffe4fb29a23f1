using UnityEngine;

/// <summary>
/// 手势
/// </summary>
public enum MouseAction {
    /// <summary>
    /// 点击
    /// </summary>
    Press,
    /// <summary>
    /// PC操作
    /// </summary>
    Click,
    /// <summary>
    /// 滑动
    /// </summary>
    Slide
}
