/// <summary>
/// None is 0, the unset state; after it come Open 1, LvLock 2, Current 3, Close 4.
/// </summary>
public enum ButtonStateType
{
    None,
    /// <summary>
    /// 开启
    /// </summary>
    Open,
    /// <summary>
    /// 未开启
    /// </summary>
    LvLock,
    /// <summary>
    /// 当前
    /// </summary>
    Current,
    /// <summary>
    /// 关闭
    /// </summary>
    Close,
}
