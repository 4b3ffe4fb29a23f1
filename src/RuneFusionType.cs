using UnityEngine;
/// <summary>
/// 符文合成界面状态
/// </summary>
public enum  RuneFusionType
{
    /// <summary>
    /// None is the only member and equals 0.
    /// </summary>
    None
}
