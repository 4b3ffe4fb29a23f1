/// <summary>
/// Messenger payload: the guild list arrived; the guild panel shows the guild or the join view. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyOpenOrCreateMsg
{
}
