using UnityEngine;
/// <summary>
/// 不知道要做什么
/// </summary>
public enum RangeType
{
    /// <summary>
    /// 按半径的方式
    /// </summary>
    Radius,
    /// <summary>
    /// 按中点的方式
    /// </summary>
    CenterPoint
}
