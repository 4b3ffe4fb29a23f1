/// <summary>
/// Five tip kinds take values 0 to 4, and TextTips is the default.
/// </summary>
public enum ItemTipsType
{
    TextTips,
    AssistTips,
    ItemTips,
    SignItemTips,
    TiLiTips,
}
