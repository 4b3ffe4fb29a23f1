/// <summary>
/// Messenger payload: an enchant step was critical. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoCriticalMsg
{
}
