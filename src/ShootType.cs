using UnityEngine;

public enum ShootType{
    /// <summary>
    /// None is 0 and TweenPathCurve is 4.
    /// </summary>
    None,
    /// <summary>
    /// 直线的
    /// </summary>
    Line,
    /// <summary>
    /// 抛物线
    /// </summary>
    Parabola,
    /// <summary>
    /// 随机抛物线
    /// </summary>
    RandomParabola,
    /// <summary>
    /// 曲线
    /// </summary>
    TweenPathCurve
}
