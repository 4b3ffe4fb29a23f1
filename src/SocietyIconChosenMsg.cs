/// <summary>
/// Messenger payload: a guild icon was chosen. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyIconChosenMsg
{
}
