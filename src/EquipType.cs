/// <summary>
/// Item-table type numbers that the item box treats alike, named after what it shows for them; the
/// numbers are the item table's type column (as ItemType numbers it: 2 scroll fragment, 3 hero
/// fragment, 10 equipment fragment, 13 head-frame fragment, 15 rune).
/// </summary>
public enum EquipType
{
    /// <summary>
    /// 英雄碎片 (灵魂石): shown with the hero's head
    /// </summary>
    Talismans = 3,
    /// <summary>
    /// 英雄卷轴碎片: shown with the hero's head
    /// </summary>
    SummontalismansFragment = 2,
    /// <summary>
    /// 头像框碎片
    /// </summary>
    Piece = 13,
    /// <summary>
    /// 装备碎片
    /// </summary>
    EquipFragment = 10,
    /// <summary>
    /// 符文
    /// </summary>
    Rune = 15,
}
