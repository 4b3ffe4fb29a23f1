/// <summary>
/// Item-table type numbers that MainNet tells apart when an item is gained. They go on after
/// ItemType's last number (RUNE_HAMMER, 17).
/// </summary>
public enum ITEM_TYPE
{
    /// <summary>
    /// 转盘球: gaining one shows a float tip with its value
    /// </summary>
    TYPE_BALL = 18,
}
