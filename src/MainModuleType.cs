/// <summary>
/// Values are implicit: None is 0, MailBox 1, and so on up to TimeTurntable at 8. Inserting a
/// member shifts every later number.
/// </summary>
public enum MainModuleType
{
    None,
    /// <summary>
    /// 邮箱
    /// </summary>
    MailBox,

    /// <summary>
    /// 商店
    /// </summary>
    Shop,

    /// <summary>
    /// 签到
    /// </summary>
    SignIn,

    /// <summary>
    /// 在线领取
    /// </summary>
    OnLineAward,

    /// <summary>
    /// 邀请码
    /// </summary>
    InviteCodeAward,

    /// <summary>
    /// 运营活动-常规活动
    /// </summary>
    OperationalActivityGrenaral,

    /// <summary>
    /// 运营活动-问卷调查
    /// </summary>
    OperationalActivityAnswer,

    /// <summary>
    /// 时空转盘
    /// </summary>
    TimeTurntable,
}
