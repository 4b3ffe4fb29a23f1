/// <summary>
/// Produces "Option_" plus the message name.
/// </summary>
public class OptionChannel
{
    private const string channelName = "Option";
    public static string Get(string childName)
    {
        return "Option_" + childName;
    }
}

/// <summary>
/// Static names for the option screen messages.
/// </summary>
public class OptionMsg
{
    public static string RecieveSettingUpdate = "RecieveSettingUpdate";
}
