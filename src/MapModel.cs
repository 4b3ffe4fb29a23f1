/// <summary>
/// 地图数据
/// PVE的传送门</summary>
[System.Serializable]
public struct MapModel
{
    public int id;
    /// <summary>
    /// 类型(0每波战斗结束自动向下一个建筑传送;1战斗结束之后触发事件,完成才向下传送)
    /// </summary>
    public string stagename;
    /// <summary>
    /// stages, award, limit_reward and position are all kept as raw strings, so any list inside
    /// them has to be parsed by the code that reads them.
    /// </summary>
    public string stages;
    public int level;
    public string award;
    public string limit_reward;
    public string position;
}
