/// <summary>
/// Messenger payload: the arena cooldown reset was answered; the arena main panel refreshes its reset view. The listeners read no field; the message itself is the news.
/// </summary>
public struct OpenResetTimePanelMsg
{
}
