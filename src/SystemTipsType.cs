using UnityEngine;

/// <summary>
/// 提示类型
/// </summary>
public enum SystemTipsType {

    /// <summary>
    /// 空
    /// </summary>
    None,
    /// <summary>
    /// 弹出确认框
    /// </summary>
    AlertPanel,
    /// <summary>
    /// 漂浮动效
    /// </summary>
    FloatTipsPanel,
    /// <summary>
    /// 提示（底部出现，过一段时间消失）
    /// </summary>
    TextTipsPanel
}
