/// <summary>
/// 邮件类型
/// </summary>
public enum MailType{
    /// <summary>
    /// 系统邮件-玩家创建
    /// </summary>
    Player,
    /// <summary>
    /// 系统邮件-表格创建
    /// </summary>
    Table
}
