/// <summary>
/// None is 0, the unset value; Special is last at 4.
/// </summary>
public enum HurtType
{
    None,
    /// <summary>
    /// 物伤
    /// </summary>
    Physics,            
    /// <summary>
    /// 魔伤
    /// </summary>
    Magic,              
    /// <summary>
    /// 治疗
    /// </summary>
    Heal,               
    Special,
}

public enum HurtValueType
{
    None = 0,
    /// <summary>
    /// 数值
    /// </summary>
    Num = 0,
    /// <summary>
    /// 生命百分比
    /// </summary>
    HpRadio = 0,
}
