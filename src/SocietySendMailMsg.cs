/// <summary>
/// Messenger payload: a guild mail was sent. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietySendMailMsg
{
}
