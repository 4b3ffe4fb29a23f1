/// <summary>
/// Messenger payload: an application was accepted or refused. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyApplyApprovalMsg
{
}
