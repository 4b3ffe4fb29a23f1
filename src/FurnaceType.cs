/// <summary>
/// Enchant is 0, so an unset value means Enchant; RuneFusion is 3.
/// </summary>
public enum FurnaceType
{
    /// <summary>
    /// 附魔
    /// </summary>
    Enchant,
    /// <summary>
    /// 合成
    /// </summary>
    Combine,
    /// <summary>
    /// 图鉴
    /// </summary>
    Handbook,
    /// <summary>
    /// 符文
    /// </summary>
    RuneFusion,
    /// <summary>
    /// 未选
    /// </summary>
    None
    
}
