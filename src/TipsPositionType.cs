using UnityEngine;
/// <summary>
/// 漂浮文字的显示位置类型
/// </summary>
public enum TipsPositionType {
    
    /// <summary>
    /// 屏幕中央
    /// </summary>
    CenterByScreen,
    /// <summary>
    /// 左中
    /// </summary>
    CenterLeft,
    /// <summary>
    /// 右中
    /// </summary>
    CenterRight,
    /// <summary>
    /// 上中
    /// </summary>
    TopCenter,
    /// <summary>
    /// 左上
    /// </summary>
    TopLeft,
    /// <summary>
    /// 右上
    /// </summary>
    TopRight,
    /// <summary>
    /// 左下
    /// </summary>
    BottomLeft,
    /// <summary>
    /// 下中
    /// </summary>
    BotttomCenter,
    /// <summary>
    /// 右下
    /// </summary>
    BottomRight,
}
