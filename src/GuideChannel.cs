/// <summary>
/// Builds Guide channel names by prefixing "Guide_", for example "Guide_NextGuideStep". GuideMsg
/// lists the guide events.
/// </summary>
public class GuideChannel
{
    private const string channelName = "Guide";
    public static string Get(string type)
    {
        return "Guide_" + type;
    }
}

public class  GuideMsg
{
    public static string CurrentGuideOver="CurrentGuideOver";

    public static string OpenGuide = "OpenGuide";

    //服务器等级指导检查
    public static string CheckLvGuide = "CheckLvGuide";

    public static string OnSetShrinkage = "OnSetShrinkage";

    public static string NextGuideStep = "NextGuideStep";

    public static string ReceiveSeverMsg = "ReceiveSeverMsg";
}
