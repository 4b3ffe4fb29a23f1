using UnityEngine;

/// <summary>
/// Panel关闭方式
/// </summary>
public enum PanelCloseType
{
    /// <summary>
    /// 删除
    /// </summary>
    Destroy,
    /// <summary>
    /// 隐藏
    /// </summary>
    Hidden,
    /// <summary>
    /// 手动
    /// </summary>
    Manual,
    /// <summary>
    /// 不管理
    /// </summary>
    None,
    /// <summary>
    /// 关闭后不缓存
    /// </summary>
    Ignore,
}
