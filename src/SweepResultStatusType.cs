using UnityEngine;

/// <summary>
/// 宝箱奖励提示类型
/// </summary>
public enum SweepResultStatusType
{
    /// <summary>
    /// 没用
    /// </summary>
    Null,
}
