/// <summary>
/// 英雄详细界面按钮类型
/// </summary>
public enum DetailTabType
{
    /// <summary>
    /// None is 0, the unset tab; Text is 1 and EquipHero is 4.
    /// </summary>
    None,
    /// <summary>
    /// 英雄简介
    /// </summary>
    Text,
    
    /// <summary>
    /// 道具获取方式
    /// </summary>
    ItemSource,
    
    /// <summary>
    /// 道具合成
    /// </summary>
    HeChengEquip,
    
    /// <summary>
    /// 装备英雄
    /// </summary>
    EquipHero,
}
