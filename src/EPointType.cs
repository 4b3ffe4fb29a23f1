/// <summary>
/// Null is 0, the unset value; Battle, Event and Transmit are 1 to 3.
/// </summary>
public enum EPointType
{
    /// <summary>
    /// 无
    /// </summary>
    Null = 0,

    /// <summary>
    /// 战斗
    /// </summary>
    Battle = 1,

    /// <summary>
    /// 事件
    /// </summary>
    Event = 2,

    /// <summary>
    /// 出发传送门
    /// </summary>
    Transmit = 3,
}
