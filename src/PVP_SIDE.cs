using UnityEngine;

/// <summary>
/// PVP阵营
/// </summary>
public enum PVP_SIDE
{
    /// <summary>
    /// LEFT is 0, which is also the default, and RIGHT is 1.
    /// </summary>
    LEFT,
    RIGHT
}
