/// <summary>
/// Messenger payload: asks the chat panel to open a private chat. The listeners read no field; the message itself is the news.
/// </summary>
public struct PrivateChatMsg
{
}
