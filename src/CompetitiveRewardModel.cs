/// <summary>
/// 累计竞技奖励
/// </summary>
[System.Serializable]
public struct CompetitiveRewardModel
{
    /// <summary>
    /// 积分数额ID
    /// </summary>
    public int id;
    
    /// <summary>
    /// 领取奖励
    /// </summary>
    public string title;

    /// <summary>
    /// range and award are free text with no format given for them here.
    /// </summary>
    public string range;

    public string award;
}
