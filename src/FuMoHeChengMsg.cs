/// <summary>
/// Messenger payload: a synthesis finished; the synthesis view resets. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoHeChengMsg
{
}
