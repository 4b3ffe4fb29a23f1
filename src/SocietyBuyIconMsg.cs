/// <summary>
/// Messenger payload: a guild icon purchase was asked for. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyBuyIconMsg
{
}
