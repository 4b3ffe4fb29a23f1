using UnityEngine;
/// <summary>
/// 充值类型
/// </summary>
public enum RechargeType
{

    /// <summary>
    /// None is the only member and equals 0.
    /// </summary>
    None,
}
