using UnityEngine;

/// <summary>
/// 奖励展示的类型
/// </summary>
public enum RewardBtnType
{
    /// <summary>
    /// 无
    /// </summary>
    None,
    /// <summary>
    /// 装备的抽取按钮
    /// </summary>
    One,
    /// <summary>
    /// 武将的单抽按钮
    /// </summary>
    Two,
    /// <summary>
    /// 武将的十连按钮
    /// </summary>
    Three
}
