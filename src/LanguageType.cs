/// <summary>
/// Thailand is 0, so an unset LanguageType reads as Thailand, not Chinese.
/// </summary>
public enum LanguageType
{
    /// <summary>
    /// 泰文
    /// </summary>
    Thailand,
    /// <summary>
    /// 英文
    /// </summary>
    English,
    /// <summary>
    /// 中文
    /// </summary>
    Chinese,
    /// <summary>
    /// 日文
    /// </summary>
    Japan,
    /// <summary>
    /// 韩文
    /// </summary>
    Korea,
}
