/// <summary>
/// Messenger payload: a guild was created. The listeners read no field; the message itself is the news.
/// </summary>
public struct SocietyCreateSuccessMsg
{
}
