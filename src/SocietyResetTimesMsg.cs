/// <summary>
/// Messenger payload: the guild challenge times were reset. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyResetTimesMsg
{
}
