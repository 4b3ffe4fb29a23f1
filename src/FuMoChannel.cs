/// <summary>
/// Names FuMo messages by prefixing "FuMo_". For example, FuMoMsg.FuMoCritical becomes
/// "FuMo_FuMoCritical". FuMoMsg holds mutable static strings whose values match their field names.
/// </summary>
public class FuMoChannel
{
    private const string channelName = "FuMo";
    public static string Get(string childName)
    {
        return "FuMo_" + childName;
    }
}
public class FuMoMsg
{
    public static string AutoRefresh = "AutoRefresh";
    public static string RefreshAttribute = "RefreshAttribute";
    public static string ResetMaterialNumber = "ResetMaterialNumber";
    public static string RefreshCurAttribute = "RefreshCurAttribute";
    public static string FuMoHeCheng = "FuMoHeCheng";
    public static string FuMoMax = "FuMoMax";
    public static string FuMoAutoForeShow = "FuMoAutoForeShow";
    public static string FuMoCritical = "FuMoCritical";
    public static string FuMoAutoFullOrNot = "FuMoAutoFullOrNot";
    public static string HeroToFumoDataRecord = "HeroToFumoDataRecord";

}
