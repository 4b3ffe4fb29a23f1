/// <summary>
/// Messenger payload: the auto-enchant reached its target or stopped. The listeners read no field; the message itself is the news.
/// </summary>
public struct FuMoAutoFullOrNotMsg
{
}
