/// <summary>
/// Messenger payload: the arena challenge-times purchase was answered; the arena main panel opens its buy-times view. The listeners read no field; the message itself is the news.
/// </summary>
public struct OpenBuyTimesPanelMsg
{
}
