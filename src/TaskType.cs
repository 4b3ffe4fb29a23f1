using UnityEngine;

/// <summary>
/// Only 1, 16 and 25 are named. Other task type numbers from the table have no member.
/// </summary>
public enum TaskType{
    /// <summary>
    /// 关卡任务
    /// </summary>
    gate = 1,
    /// <summary>
    /// 体力
    /// </summary>
    strength  = 16,
    /// <summary>
    /// VIP
    /// </summary>
    vip = 25,
}
