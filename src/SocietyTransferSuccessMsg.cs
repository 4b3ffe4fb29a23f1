/// <summary>
/// Messenger payload: the guild was handed to another member. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyTransferSuccessMsg
{
}
