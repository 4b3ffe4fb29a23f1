/// <summary>
/// Messenger payload: the player left the guild. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyQuitSuccessMsg
{
}
