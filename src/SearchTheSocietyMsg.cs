/// <summary>
/// Messenger payload: a guild search answered. The listeners read no field; the message itself is the news.
/// </summary>
public struct SearchTheSocietyMsg
{
}
