using UnityEngine;

/// <summary>
/// 选项类型状态
/// </summary>
public enum OptionStatusType {
    /// <summary>
    /// NULL is the only member and equals 0.
    /// </summary>
    NULL
}
