using UnityEngine;

/// <summary>
/// 世界秘境之心显示类型
/// </summary>
public enum  SecretMapType
{
    /// <summary>
    /// NULL is 0 and Lobby is 1.
    /// </summary>
    NULL,

    Lobby,
}
