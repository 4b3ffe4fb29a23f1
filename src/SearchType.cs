using UnityEngine;

public enum SearchType{
    /// <summary>
    /// None is 0 and the others follow 1 to 5 in declaration order.
    /// </summary>
    None,
    /// <summary>
    /// 所有的
    /// </summary>
    All,
    /// <summary>
    /// 敌方
    /// </summary>
    Opponent,
    /// <summary>
    /// 随机敌方
    /// </summary>
    RandomOpponent,
    /// <summary>
    /// 友方
    /// </summary>
    Friend,
    /// <summary>
    /// 自己
    /// </summary>
    Myself
}
