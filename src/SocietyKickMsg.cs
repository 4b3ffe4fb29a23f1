/// <summary>
/// Messenger payload: a member was kicked. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyKickMsg
{
}
