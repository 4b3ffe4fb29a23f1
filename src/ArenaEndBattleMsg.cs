/// <summary>
/// Messenger payload: the server has answered the end of an arena battle; the arena battle state shows the result. The listeners read no field; the message itself is the news.
/// </summary>
public struct ArenaEndBattleMsg
{
}
