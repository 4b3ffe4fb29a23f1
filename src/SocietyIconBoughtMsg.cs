/// <summary>
/// Messenger payload: a guild icon was bought. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyIconBoughtMsg
{
}
