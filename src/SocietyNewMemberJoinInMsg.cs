/// <summary>
/// Messenger payload: a new member joined. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyNewMemberJoinInMsg
{
}
