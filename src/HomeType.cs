/// <summary>
/// 家园
/// </summary>
public enum HomeType
{
    /// <summary>
    /// None, 0, is the only member named.
    /// </summary>
    None,
}
