/// <summary>
/// Messenger payload: the guild's name changed. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyChangeNameMsg
{
}
