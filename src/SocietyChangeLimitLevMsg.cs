/// <summary>
/// Messenger payload: the guild's join level changed. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyChangeLimitLevMsg
{
}
