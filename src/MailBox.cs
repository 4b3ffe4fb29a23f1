/// <summary>
/// Names mailbox events by prefixing "MailBox_". For example, MailBoxMsg.MailListChanged becomes
/// "MailBox_MailListChanged".
/// </summary>
public class MailBoxChannel
{
    private const string channelName = "MailBox";
    public static string Get(string type)
    {
        return "MailBox_" + type;
    }
}

public class MailBoxMsg
{
    //邮件列表被更新
    public const  string MailListChanged = "MailListChanged";
    //更新一封邮件
    public const  string MailOneChanged = "MailOneChanged";
    //邮件读取状态被更新
    public const string MailStatusChanged = "MailStatusChanged";
    //领取邮件附件
    public const string MailAttachStatusChanged = "MailAttachStatusChanged";
}
