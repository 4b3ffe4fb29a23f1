/// <summary>
/// None is 0, the unset value; Godswar, Pvp and Matching are 1 to 3.
/// </summary>
public enum MatchType
{
    None,
    /// <summary>
    /// 神魔战
    /// </summary>
    Godswar,
    
    /// <summary>
    /// 竞技场
    /// </summary>
    Pvp,
    
    /// <summary>
    /// 比拼
    /// </summary>
    Matching,
}
