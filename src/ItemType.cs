/// <summary>
/// Values are implicit: Coin is 0 and RUNE_HAMMER is 17. A member inserted anywhere but the end
/// shifts the number of every member after it, so any number already stored for an item kind would
/// then name a different kind. New kinds belong at the end.
/// </summary>
public enum ItemType
{
    /// <summary>
    /// 0货币
    /// </summary>
    Coin,
    /// <summary>
    /// 英雄卷轴
    /// </summary>
    Scroll,
    /// <summary>
    /// 英雄卷轴碎片
    /// </summary>
    ScrollFragment,
    /// <summary>
    /// 英雄碎片
    /// </summary>
    HeroFragment,
    /// <summary>
    /// 附魔
    /// </summary>
    Enchant,
    /// <summary>
    /// 等级经验
    /// </summary>
    LevelExp,
    /// <summary>
    /// 好感度经验
    /// </summary>
    LikeExp,
    /// <summary>
    /// 金币
    /// </summary>
    Gold,
    /// <summary>
    /// 扫荡石
    /// 扫荡令
    /// </summary>
    SweepTicket,
    /// <summary>
    /// 装备
    /// </summary>
    Equip,
    /// <summary>
    /// 装备碎片
    /// </summary>
    EquipFragment,
    /// <summary>
    /// 英雄之石
    /// </summary>
    HeroStone,
    /// <summary>
    /// 战力丹
    /// </summary>
    PowerSolution,
    /// <summary>
    /// 头像框碎片
    /// </summary>
    HeadFrameFragment,
    /// <summary>
    /// 礼包类型
    /// </summary>
    GiftBag,
    /// <summary>
    /// 符文
    /// </summary>
    Rune,
    /// <summary>
    /// 符文药水
    /// </summary>
    RunePotion,
    /// <summary>
    /// 符文精炼锤
    /// </summary>
    RUNE_HAMMER,
    /// <summary>
    /// 玩家经验
    /// </summary>
    PlayerExp,
    /// <summary>
    /// 钥匙
    /// </summary>
    Key,
    /// <summary>
    /// 产出
    /// </summary>
    Output,
    /// <summary>
    /// 称号
    /// </summary>
    TITLE,
    /// <summary>
    /// 钻石
    /// </summary>
    Diamond,
}
