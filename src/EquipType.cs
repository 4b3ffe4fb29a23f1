/// <summary>
/// Item-table type numbers that the item box treats alike, named after what it shows for them; the
/// numbers are those of ItemType, which numbers the item table's type column.
/// </summary>
public enum EquipType
{
    /// <summary>
    /// 英雄碎片 (灵魂石): shown with the hero's head
    /// </summary>
    Talismans = ItemType.HeroFragment,
    /// <summary>
    /// 英雄卷轴碎片: shown with the hero's head
    /// </summary>
    SummontalismansFragment = ItemType.ScrollFragment,
    /// <summary>
    /// 头像框碎片
    /// </summary>
    Piece = ItemType.HeadFrameFragment,
    /// <summary>
    /// 装备碎片
    /// </summary>
    EquipFragment = ItemType.EquipFragment,
    /// <summary>
    /// 符文
    /// </summary>
    Rune = ItemType.Rune,
}
