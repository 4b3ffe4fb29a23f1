using UnityEngine;

/// <summary>
/// 上页签类型
/// </summary>
public enum TopTabType{
    /// <summary>
    /// 增加体力
    /// </summary>
    Tili = 1,
    /// <summary>
    /// 金币
    /// </summary>
    GoldCoin = 1000, // 金币
    /// <summary>
    /// 钻石
    /// </summary>
    Diamond = 1001, // 钻石
    /// <summary>
    /// 荣誉值
    /// </summary>
    SkyCoin = 1002,
    /// <summary>
    /// 勇气勋章
    /// </summary>
    CourageCoin = 1003,
    /// <summary>
    /// 正义勋章
    /// </summary>
    JusticeCoin = 1004,
    /// <summary>
    /// 经验 (item 1005, the "it_1005" name)
    /// </summary>
    ExpCoin = 1005
}
