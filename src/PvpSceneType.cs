using UnityEngine;

/// <summary>
/// 军团之战场景提示类型
/// </summary>
public enum PvpSceneType
{
    /// <summary>
    /// None is the only member and equals 0.
    /// </summary>
    None,
}
