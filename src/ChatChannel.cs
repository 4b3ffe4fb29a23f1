/// <summary>
/// Builds channel names as "Chat_" plus the child name, so Get("Lobby") returns "Chat_Lobby".
/// </summary>
public class ChatChannel
{
    private const string channelName = "Chat";

    public ChatChannel()
    {
    }

    public static string Get(string childName)
    {
        return channelName + "_" + childName;
    }
}
