/// <summary>
/// Messenger payload: the arena records arrived; the arena panel opens its record page. The listeners read no field; the message itself is the news.
/// </summary>
public struct OpenArenaRecordPanelMsg
{
}
