/// <summary>
/// Holds string event-name constants; some values differ from their field names, for example
/// StageBox holds "StageRecord", so listeners must use the constant's value, not its field name.
/// </summary>
public class MessengerCenter {

    public const string ChangeIconRefresh = "ChangeIconRefresh";
    public const string ChangeNameRefresh = "ChangeNameRefresh";
    public const string ChangeHeadIconRefresh = "ChangeHeadIconRefresh";

    public const string InitTaskPanel = "InitTaskPanel";

    public const string EnchantPanelRefresh = "EnchantPanelRefresh";

    public const string ChatPanel = "ChatPanel";

    public const string MapList = "MapList";

    public const string StageBox = "StageRecord";

    public const string StartStageBattle = "StartStageBattle";
}
