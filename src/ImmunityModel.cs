/// <summary>
/// plusminus is 1 to add and 2 to subtract. isCount is an int flag, not a bool. Both probabilities
/// are floats.
/// </summary>
[System.Serializable]
public struct ImmunityModel
{
    /// <summary>
    /// 装备id
    /// </summary>
    public int id;
    /// <summary>
    /// 免疫的debuff
    /// </summary>
    public int buff;
    /// <summary>
    /// 属性
    /// </summary>
    public int attribute;
    /// <summary>
    /// 增一减二
    /// </summary>
    public int plusminus;
    /// <summary>
    /// 是否叠加免疫
    /// </summary>
    public int isCount;
    /// <summary>
    /// 免疫次数
    /// </summary>
    public int count;
    /// <summary>
    /// 几率
    /// </summary>
    public float probability;
    /// <summary>
    /// 二级几率
    /// </summary>
    public float probability_two;
}
