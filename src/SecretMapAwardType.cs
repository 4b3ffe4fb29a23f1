using UnityEngine;

/// <summary>
/// 第一次通关是否有奖励
/// </summary>
public enum SecretMapAwardType
{
    /// <summary>
    /// Yes is 0, so an unset value reads as having a first-clear reward.
    /// </summary>
    Yes,
    No
}
