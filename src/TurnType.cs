using UnityEngine;

/// <summary>
/// 选择模式
/// </summary>
public enum TurnType
{
    /// <summary>
    /// 摇摆
    /// </summary>
    Swing,
    /// <summary>
    /// 到右
    /// </summary>
    ToRight,
    /// <summary>
    /// 到左
    /// </summary>
    ToLeft

}
