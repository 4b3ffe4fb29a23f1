/// <summary>
/// Messenger payload: a guild's details arrived for the check view. The listeners read no field; the message itself is the news.
/// </summary>
public struct CheckTheSocietyMsg
{
}
