/// <summary>
/// Messenger payload: the auto-enchant preview arrived. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoAutoForeShowMsg
{
}
