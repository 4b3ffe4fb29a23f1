/// <summary>
/// exp is a string while lv is an int; money and diamond are floats.
/// </summary>
[System.Serializable]
public struct EnchantqualityModel
{
    /// <summary>
    /// 标识等级
    /// </summary>
    public int id;
    /// <summary>
    /// 经验
    /// </summary>
    public string exp;
    /// <summary>
    /// 数量
    /// </summary>
    public int lv;
    /// <summary>
    /// 金币
    /// </summary>
    public float money;
    /// <summary>
    /// 点数
    /// </summary>
    public float diamond;
}
