/// <summary>
/// This enum has no access modifier, so it is internal. Values are 1 to 4, so an unset 0 matches no
/// member.
/// </summary>
enum HeChengMaterialType
{
    /// <summary>
    /// 默认
    /// </summary>
    None = 1,
    /// <summary>
    /// 无合成材料
    /// </summary>
    NoMaterial = 2,
    /// <summary>
    /// 有替代装备
    /// </summary>
    Proxy = 3,
    /// <summary>
    /// 合成材料完整
    /// </summary>
    Full = 4,
}
