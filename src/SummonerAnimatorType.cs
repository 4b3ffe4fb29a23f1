using UnityEngine;

/// <summary>
/// 召唤师动画类型
/// </summary>
public enum SummonerAnimatorType{
    /// <summary>
    /// None is 0 and Call is 3.
    /// </summary>
    None,
    /// <summary>
    /// 召唤
    /// </summary>
    Start,
    /// <summary>
    /// 微动
    /// </summary>
    Standby,
    /// <summary>
    /// 起身
    /// </summary>
    Call
}
