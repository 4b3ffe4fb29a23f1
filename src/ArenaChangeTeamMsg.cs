/// <summary>
/// Messenger payload: the arena defence team was saved; the arena main panel asks for the panel again. The listeners read no field; the message itself is the news.
/// </summary>
public struct ArenaChangeTeamMsg
{
}
