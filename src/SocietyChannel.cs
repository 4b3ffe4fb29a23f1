/// <summary>
/// Names guild (Society) messages. Get with one argument prefixes "Society_", so SocietyKick
/// becomes "Society_SocietyKick". channelName is public here, unlike in the other channel classes.
/// </summary>
public class SocietyChannel
{
    public const string channelName = "Society";

    public static string Get(string childName)
    {
        return "Society_" + childName;
    }

    /// <summary>
    /// This overload adds no separator: Get("SocietyKick", 12) returns "SocietySocietyKick12". It
    /// never matches the one-argument form for the same message.
    /// </summary>
    public static string Get(string childName, int childId)
    {
        return channelName + childName + childId.ToString();
    }
}
/// <summary>
/// These are mutable static strings whose values match their field names. A subscriber must build
/// the channel name with the same Get overload as the sender.
/// </summary>
public class SocietyMsg
{
    //打开工会页面的消息
    public static string SocietyOpenOrCreate = "SocietyOpenOrCreate";

    //查找工会的消息
    public static string SearchTheSociety = "SearchTheSociety";

    //查看工会的消息
    public static string CheckTheSociety = "CheckTheSociety";

    //重置挑战次数
    public static string SocietyResetTimes = "SocietyResetTimes";

    //申请工会
    public static string SocietyApply = "SocietyApply";

    //创建工会
    public static string SocietyCreateSuccess = "SocietyCreateSuccess";

    //图标选择成功信息
    public static string SocietyIconChosen = "SocietyIconChosen";

    //退出工会成功
    public static string SocietyQuitSuccess = "SocietyQuitSuccess";

    //转让工会
    public static string SocietyTransferSuccess = "SocietyTransferSuccess";

    //解散工会
    public static string SocietyDismissSuccess = "SocietyDismissSuccess";

    //显示工会日志
    public static string SocietyShowLog = "SocietyShowLog";

    //接受或拒绝申请
    public static string SocietyApplyApproval = "SocietyApplyApproval";

    //刷新膜拜界面
    public static string SocietyWorShip = "SocietyWorShip";

    //职位任命
    public static string SocietyRankUp = "SocietyRankUp";

    //职位罢免
    public static string SocietyRankDown = "SocietyRankDown";

    //T出工会
    public static string SocietyKick = "SocietyKick";

    //购买图标成功
    public static string SocietyIconBought = "SocietyIconBought";

    //购买图标
    public static string SocietyBuyIcon = "SocietyBuyIcon";

    //改名
    public static string SocietyChangeName = "SocietyChangeName";

    //改变等级限制
    public static string SocietyChangeLimitLev = "SocietyChangeLimitLev";

    //新成员加入
    public static string SocietyNewMemberJoinIn = "SocietyNewMemberJoinIn";

    //工会邮件发送
    public static string SocietySendMail = "SocietySendMail";

    //工会申请拒绝
    public static string SocietyApplyUnallowed = "SocietyApplyUnallowed";
}
