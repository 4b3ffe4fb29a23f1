/// <summary>
/// Messenger payload: the arena store data arrived; the arena panel opens the store. The listeners read no field; the message itself is the news.
/// </summary>
public struct OpenGroceryStoreMsg
{
}
