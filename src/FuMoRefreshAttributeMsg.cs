/// <summary>
/// Messenger payload: the enchanted equipment's attributes changed. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoRefreshAttributeMsg
{
}
