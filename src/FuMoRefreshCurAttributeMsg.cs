/// <summary>
/// Messenger payload: the current attribute view must be redrawn. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoRefreshCurAttributeMsg
{
}
