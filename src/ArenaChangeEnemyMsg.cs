/// <summary>
/// Messenger payload: the arena core has changed the opponents on offer; the arena main panel asks for the panel again. The listeners read no field; the message itself is the news.
/// </summary>
public struct ArenaChangeEnemyMsg
{
}
