/// <summary>
/// This enum has no access modifier, so it is internal. BodyEffect is 0, the unset value.
/// </summary>
enum EffectType
{
    BodyEffect,
    /// <summary>
    /// 孔开启动画
    /// </summary>
    OpenEffect,
    /// <summary>
    /// 孔打开特效
    /// </summary>
    gearEffect,
}
