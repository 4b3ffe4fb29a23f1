/// <summary>
/// PageNum is 0, so an unset value means PageNum, not ListIndex.
/// </summary>
public enum DSCallbackType
{
    /// <summary>
    /// 回调页数
    /// </summary>
    PageNum,
    /// <summary>
    /// 回调索引
    /// </summary>
    ListIndex,
}
