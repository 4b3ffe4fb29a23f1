/// <summary>
/// Always is 0, so an unset condition keeps the button shown.
/// </summary>
public enum DSShowCondition
{
    /// <summary>
    /// Button总会显示出来
    /// </summary>
    Always,
    /// <summary>
    /// 当所有内容都放置在一页时，该Button会自动隐藏
    /// </summary>
    OnlyIfNeeded,
}
