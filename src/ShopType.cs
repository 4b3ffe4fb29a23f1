using UnityEngine;

/// <summary>
/// 商店类型
/// </summary>
public enum ShopTabType{
    /// <summary>
    /// All is -1, so it cannot clash with the real tabs 1 to 6. Null is 0, the default value of this
    /// enum: no tab.
    /// </summary>
    All =-1,
    /// <summary>
    /// 商城
    /// </summary>
    Variety=1,
    /// <summary>
    /// 黑铁商店
    /// </summary>
    Black=2,
    /// <summary>
    /// 虚幻商店
    /// </summary>
    Hollow=3,
    /// <summary>
    /// 竞技场商店
    /// </summary>
    Arena=4,
    /// <summary>
    /// 天空城商店
    /// </summary>
    Skytower = 5,
    /// <summary>
    /// 会社商店
    /// </summary>
    Sociaty = 6,
    /// <summary>
    /// 无
    /// </summary>
    Null = 0,
}
/// <summary>
/// 商店类型
/// </summary>
public enum ShopType{
    /// <summary>
    /// 普通的
    /// </summary>
    Normal,
    /// <summary>
    /// 后勤官
    /// </summary>
    Quartermaster
}
