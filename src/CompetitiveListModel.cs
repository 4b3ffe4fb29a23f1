/// <summary>
/// id is a match condition, not a row index; robotid, win, teamlevel and viplv are ints.
/// </summary>
[System.Serializable]
public struct CompetitiveListModel
{
    /// <summary>
    /// 匹配条件
    /// </summary>
    public int id;
    
    /// <summary>
    /// 头像
    /// </summary>
    public string headicon;
    
    /// <summary>
    /// 对应机器人
    /// </summary>
    public int robotid;

    /// <summary>
    /// 胜场
    /// </summary>
    public int win;

    /// <summary>
    /// 战队等级
    /// </summary>
    public int teamlevel;

    /// <summary>
    /// vip等级
    /// </summary>
    public int viplv;
}
