using UnityEngine;

/// <summary>
/// 军团之战房间提示类型
/// </summary>
public enum PvpRoomType
{
    /// <summary>
    /// None is the only member and equals 0.
    /// </summary>
    None,
}
