/// <summary>
/// Messenger payload: a record's opponent view arrived; the record row opens the rank view. The listeners read no field; the message itself is the news.
/// </summary>
public struct OpenArenaViewRankMsg
{
}
