/// <summary>
/// NULL, 0, is the only member named.
/// </summary>
public enum LoginType
{
    /* 不存在或者没有加成 */
    /* 空 */
    NULL,
}
