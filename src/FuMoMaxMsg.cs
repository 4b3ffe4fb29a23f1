/// <summary>
/// Messenger payload: the equipment reached its highest enchant level. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoMaxMsg
{
}
