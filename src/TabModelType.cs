using UnityEngine;

/// <summary>
/// 页签模型类型
/// </summary>
public enum TabModelType {
    /// <summary>
    /// 上页签值主面板
    /// </summary>
    TopTabToMain
}
