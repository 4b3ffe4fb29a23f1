using UnityEngine;


/// <summary>
/// None is 0 and Fight is 1.
/// </summary>
public enum OtherAttributeType
{
    None,
    /// <summary>
    /// 战斗
    /// </summary>
    Fight
}

/// <summary>
/// 其他数值的ID
/// </summary>
public enum OtherRatioType {

    /// <summary>
    /// None is 0. Every other member carries an explicit id that has to match an OthersModel row,
    /// so the values are not contiguous.
    /// </summary>
    None,
    /// <summary>
    /// 体力恢复速度(生命/秒)
    /// </summary>
    physical_recovery = 1010,

    /// <summary>
    /// 绿钱转盘招募1次
    /// </summary>
    timeTurnTable_green_call_one = 1110,
    /// <summary>
    /// 绿钱/十
    /// </summary>
    timeTurnTable_green_call_ten = 1120,
    /// <summary>
    /// 绿钱/三十
    /// </summary>
    timeTurnTable_green_call_thirty = 1121,
    /// <summary>
    /// 蓝钱1次
    /// </summary>
    timeTurnTable_blue_call_one = 1160,
    /// <summary>
    /// 蓝钱10次
    /// </summary>
    timeTurnTable_blue_call_ten = 1170,
    /// <summary>
    /// 绿钱免费次数
    /// </summary>
    timeTurnTable_green_call_free_times = 1130,
    /// <summary>
    /// 绿钱免费次数重置时
    /// </summary>
    timeTurnTable_green_call_free_times_reset = 1140,
    /// <summary>
    /// 蓝钱免费次数
    /// </summary>
    timeTurnTable_blue_call_free_times = 1180,
    /// <summary>
    /// 蓝钱免费次数重置时
    /// </summary>
    timeTurnTable_blue_call_free_times_reset = 1190,

    /// <summary>
    /// 紫钱70抽1次
    /// </summary>
    timeTurnTable_purple_call_one = 1200,

    /// <summary>
    /// 精英副本
    /// </summary>
    elite_instance_dungeon_day_times = 1220,

    
    /// <summary>
    /// 金币副本
    /// </summary>
    exp_gold_instance_dungeon_day_times = 1230,
    /// <summary>
    /// 经验副本
    /// </summary>
    material_instance_dungeon_day_times = 1240,
    /// <summary>
    /// 体力每减少1点预计多少时间恢复（秒）
    /// </summary>
    energy_parameter = 1370,
    /// <summary>
    /// 将星级封顶
    /// </summary>
    star_ceiling = 1380,
    /// <summary>
    /// 将品质封顶
    /// </summary>
    quality_ceiling = 1390,
    /// <summary>
    /// 礼金抵用券面值（元）
    /// </summary>
    coupons = 1400,
    /// <summary>
    /// 武力基础影响系数1
    /// </summary>
    physicalcrit_limit = 1443,

    /// <summary>
    /// 魔法暴击集合系数（+）
    /// </summary>
    magiccrit_limit = 1450,
    /// <summary>
    /// 武力物理防御系数
    /// </summary>
    armor_limit = 1451,
    /// <summary>
    /// 魔法魔防系数
    /// </summary>
    resistance_limit = 1452,
    /// <summary>
    /// 生命层数
    /// </summary>
    blood_limit = 1453,
    /// <summary>
    /// 辅助武将概率加成（%）
    /// </summary>
    assisted_parameter = 1460,
    /// <summary>
    /// 敏捷闪避系数
    /// </summary>
    dodge_limit = 1470,

    /// <summary>
    /// 体力上限
    /// </summary>
    energy_limit = 1480,

    /// <summary>
    /// 装备品质对战力的影响
    /// </summary>
    quality_combat_effectiveness_parameter = 1540,
    /// <summary>
    /// 武将星级对战力的影响
    /// </summary>
    star_combat_effectiveness_parameter = 1550,
    /// <summary>
    /// 符文品质对战力的影响
    /// </summary>
    skill_combat_effectiveness_parameter = 1560,

    /// <summary>
    /// 打断技能概率
    /// </summary>
    spell_interrupt = 1574,

    /// <summary>
    /// 辅助武将触发概率
    /// </summary>
    assisted_parameter_probability = 1576,

    /// <summary>
    /// 技能公共cd
    /// </summary>
    public_cooltime = 1579,

    /// <summary>
    /// 商店品质数量
    /// </summary>
    shop_variety = 1580,
    /// <summary>
    /// 黑铁商店商品数量
    /// </summary>
    shop_black = 1582,
    /// <summary>
    /// 虚幻商店商品数量
    /// </summary>
    shop_hollow = 1590,
    /// <summary>
    /// 竞技商店商品数量
    /// </summary>
    shop_arena = 1603,
    /// <summary>
    /// 天空城商店商品数量
    /// </summary>
    shop_Skytower = 1604,
    /// <summary>
    /// 公会商店商品数量
    /// </summary>
    shop_Sociaty = 1605,
    /// <summary>
    /// 商店刷新金币
    /// </summary>
    shop_refresh_cost = 1610,
    /// <summary>
    /// 黑铁商店所需vip等级
    /// </summary>
    shop_black_vip_lock = 1612,
    /// <summary>
    /// 虚幻商店所需vip等级
    /// </summary>
    shop_hollow_vip_lock = 1613,

    /// <summary>
    /// 铁匠铺最大强化等级
    /// </summary>
    AdvancedGold = 1620,

    /// <summary>
    /// 招募酒馆解锁所需君主等级
    /// </summary>
    heroAssist_lock = 1623,

    /// <summary>
    /// 金币初始购买系数
    /// </summary>
    BaseBuyCoin= 1632,

    /// <summary>
    /// 购买金币次数系数
    /// </summary>
    CoinBuyCountCoefficient= 1633,

    /// <summary>
    /// 体力减到MinTip值显示Tip
    /// </summary>
    TiliMinTip=1641,
    /// <summary>
    /// 体力最大上限
    /// </summary>
    TiliMaxLimit=1643,
    /// <summary>
    /// 君主最高等级
    /// </summary>
    PlayerMaxLv=1644,

    /// <summary>
    /// 符文开启等级
    /// </summary>
    RuneUnlockLv=1711,

    /// <summary>
    /// 符文药水主将最低等级
    /// </summary>
    RunePotionLV=1714,



}
