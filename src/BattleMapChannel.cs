/// <summary>
/// Builds BattleMap channel names by prefixing "BattleMap_", for example "BattleMap_ExitSweep".
/// </summary>
public class BattleMapChannel {
    private const string channelName = "BattleMap";
    public static string Get(string type)
    {
        return "BattleMap_" + type;
    }

    
}
public class BattleMapMsg
{
    public const string UpdateMapList = "UpdateMapList";
    public const string ExitSweep = "ExitSweep";
}
