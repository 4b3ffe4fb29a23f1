using UnityEngine;

/// <summary>
/// 时间转盘显示类型
/// </summary>
public enum TimeTurntableType
{
    /// <summary>
    /// NULL is 0 and Lobby is 1.
    /// </summary>
    NULL,
    Lobby,

}
