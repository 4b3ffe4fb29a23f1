/// <summary>
/// Messenger payload: the guild was dismissed. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyDismissSuccessMsg
{
}
