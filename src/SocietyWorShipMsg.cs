/// <summary>
/// Messenger payload: a worship was done; the member tip refreshes. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyWorShipMsg
{
}
