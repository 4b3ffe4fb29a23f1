/// <summary>
/// Messenger payload: the player has no right to approve applications. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyApplyUnallowedMsg
{
}
