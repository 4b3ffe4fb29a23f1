using UnityEngine;
/// <summary>
/// 公会类型
/// </summary>
public enum SocietyType
{
    /// <summary>
    /// Null is the only member and equals 0.
    /// </summary>
    Null,
}
