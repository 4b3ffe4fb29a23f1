/*
 * Builds once, in the static constructor, a shared table that maps AttributeType values to display
 * strings, filled with 26 fixed entries.
 */
using System;
using System.Collections.Generic;
using Object = System.Object;

public static class LanguageTool {
    /// <summary>
    /// The table is public and writable, so any caller can change entries for everyone. Reading a
    /// key that is not filled in with the indexer throws KeyNotFoundException, so TryGetValue is
    /// needed for other values.
    /// </summary>
    public static Dictionary<AttributeType , string> dic_Language;

    static LanguageTool()
    {
        dic_Language = new Dictionary<AttributeType, string>();

        // The indexer overwrites, so a key assigned twice keeps its last value.
        dic_Language[AttributeType.Power]          = "力量";
        dic_Language[AttributeType.Intelligence]   = "智力";
        dic_Language[AttributeType.Agile]          = "敏捷";
        dic_Language[AttributeType.Hp]             = "生命";
        dic_Language[AttributeType.Attack]         = "物理攻击";
        dic_Language[AttributeType.Magic]          = "魔法攻击";
        dic_Language[AttributeType.Armor]          = "物理防御";
        dic_Language[AttributeType.Resistance]     = "法术防御";
        dic_Language[AttributeType.Physicalcrit]   = "物理暴击";
        dic_Language[AttributeType.Magiccrit]      = "法术暴击";
        dic_Language[AttributeType.Hp_recovery]    = "生命恢复";
        dic_Language[AttributeType.En_recovery]    = "能量恢复";
        dic_Language[AttributeType.Ar_penetration] = "物理穿透";
        dic_Language[AttributeType.Re_penetration] = "法术穿透";
        dic_Language[AttributeType.Hit]            = "命中等级";
        dic_Language[AttributeType.Dodge]          = "闪避等级";
        dic_Language[AttributeType.Blood]          = "吸血等级";
        dic_Language[AttributeType.Treatment]      = "被治疗效果";
        dic_Language[AttributeType.En_reduce]      = "能量消耗降低百分比";
        dic_Language[AttributeType.Speed]          = "移动速度";
        dic_Language[AttributeType.AttackSpeed]    = "攻击速度";
        dic_Language[AttributeType.HpMax]          = "最大";
        dic_Language[AttributeType.UseTreatment]   = "使用治疗效果";
        // This entry has the same text as AttackSpeed, so the text alone cannot tell these two
        // keys apart.
        dic_Language[AttributeType.attack_speed]   = "攻击速度";
        dic_Language[AttributeType.hurt_reduce]    = "伤害减免";
        dic_Language[AttributeType.init_sp]        = "出场能量";
    }
}
