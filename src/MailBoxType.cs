/// <summary>
/// 邮箱面板小页面种类
/// </summary>
public enum MailBoxType
{
    /* 不存在或者没有加成 */
    /* 空 */
    NULL,
}
