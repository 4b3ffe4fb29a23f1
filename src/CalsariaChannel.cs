/// <summary>
/// NOTIFICATION and PRIVATE_CHAT are passed to Get, giving "Calsaria_Notification" and so on.
/// </summary>
public class CalsariaChannel
{
    public const string NOTIFICATION = "Notification";
    public const string PRIVATE_CHAT = "PrivateChat";
    private const string CHANNEL_NAME = "Calsaria";

    public static string Get(string messageName)
    {
        return "Calsaria_" + messageName;
    }
}

public class CalsariaMsg
{
}
