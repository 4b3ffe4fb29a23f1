/// <summary>
/// Messenger payload: asks for the chat panel to be shown. The listeners read no field; the message itself is the news.
/// </summary>
public struct ShowChatPanelMsg
{
}
