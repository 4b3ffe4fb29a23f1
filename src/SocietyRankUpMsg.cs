/// <summary>
/// Messenger payload: a member's rank changed. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyRankUpMsg
{
}
