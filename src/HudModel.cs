/// <summary>
/// A row with an id, a name and a load path.
/// </summary>
[System.Serializable]
public struct HudModel
{
    public int id;
    public string name;
    public string path;
}

/// <summary>
/// preload, defaultShow, singleton and close are ints read as 0 or 1. status is text, open or
/// close, not a bool.
/// </summary>
[System.Serializable]
public struct HudResModel
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    /// <summary>
    /// ui名字
    /// </summary>
    public string module;
    /// <summary>
    /// 开关状态 open/close
    /// </summary>
    public string status;
    /// <summary>
    /// 加载路径
    /// </summary>
    public string path;
    /// <summary>
    /// 层级
    /// </summary>
    public int depth;
    /// <summary>
    /// Q层级
    /// </summary>
    public int rend_Q;
    /// <summary>
    /// x轴偏移
    /// </summary>
    public float offsetX;
    /// <summary>
    /// y轴偏移
    /// </summary>
    public float offsetY;
    /// <summary>
    /// z轴偏移
    /// </summary>
    public float offsetZ;
    /// <summary>
    /// 预加载 0不预加载1预加载
    /// </summary>
    public int preload;
    /// <summary>
    /// 预显示策略 0不预显示、1预显示
    /// </summary>
    public int defaultShow;
    /// <summary>
    /// 单例类型 0否1是
    /// </summary>
    public int singleton;
    /// <summary>
    /// 非打开时其他经行策略 0不操作1销毁
    /// </summary>
    public int close;
}
