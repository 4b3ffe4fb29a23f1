/// <summary>
/// Messenger payload: auto-enchant refreshed the equipment. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoAutoRefreshMsg
{
}
