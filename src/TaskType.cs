using UnityEngine;

/// <summary>
/// Only 1, 16 and 25 come with their numbers; 26 to 28 are given to the three kinds TaskPanel names
/// (求助, 红塔, 战斗拥有) and must be made to match the table's condition numbers. Other numbers have no member.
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
    /// <summary>
    /// 求助
    /// </summary>
    ASKFORHELP = 26,
    /// <summary>
    /// 红塔
    /// </summary>
    REDTOWEN = 27,
    /// <summary>
    /// 战斗拥有
    /// </summary>
    BATTLEHAVE = 28,
}
