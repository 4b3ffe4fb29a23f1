/// <summary>
/// Prefixes "Lobby_" to lobby message names such as set_position.
/// </summary>
public class LobbyChannel
{
    private const string channelName = "Lobby";

    public static string Get(string type)
    {
        return "Lobby_" + type;
    }
}

public class LobbyMsg
{
    public const string set_position = "set_position";
    public const string lock_move = "lock_move";
}
