/// <summary>
/// Messenger payload: the guild log arrived. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyShowLogMsg
{
}
