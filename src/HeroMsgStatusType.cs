/// <summary>
/// NULL, 0, is the only member named.
/// </summary>
public enum HeroMsgStatusType
{
    /* 不存在或者没有加成 */
    /* 空 */
    NULL,
}
