/// <summary>
/// The guild screen's CommonTip messages, by CommonTip.ChangeData's index.
/// </summary>
public enum WorShipType
{
    /// <summary>
    /// Guild_056
    /// </summary>
    Success = 0,
    /// <summary>
    /// Guild_062: the worship count used against the total
    /// </summary>
    LeftNumIsZero = 1,
    /// <summary>
    /// Guild_063
    /// </summary>
    GoldIsNotEnough = 2,
    /// <summary>
    /// Guild_104
    /// </summary>
    ApplyUnallowed = 4,
}
