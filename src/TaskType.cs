using UnityEngine;

/// <summary>
/// Only 1, 16 and 25 come with their numbers. ASKFORHELP, REDTOWEN and BATTLEHAVE, the kinds TaskPanel
/// shows without a progress count, take 26 to 28 here; the code gives no number for them, so these must
/// match the task table's condition numbers. Other numbers have no member.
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
    ASKFORHELP = 26,
    REDTOWEN = 27,
    BATTLEHAVE = 28,
}
