/// <summary>
/// None is 0; Split, TypesOfDamage and MultipleRandomDamage are 1 to 3.
/// </summary>
public enum IfDetectType
{
    None,
    /// <summary>
    /// 分两段造成伤害
    /// </summary>
    Split,

    /// <summary>
    /// 多类型伤害
    /// </summary>
    TypesOfDamage,

    /// <summary>
    /// 多段随机伤害
    /// </summary>
    MultipleRandomDamage
}
