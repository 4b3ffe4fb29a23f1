/// <summary>
/// Messenger payload: an application to a guild was sent. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyApplyMsg
{
}
