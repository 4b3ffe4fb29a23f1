/// <summary>
/// What a buff carries from the skill that cast it: the buff settings, the caster, the chance to
/// land, the damage data applied each tick (damageData), the shield detection, and for a buff that
/// ends with an area effect, the search and the damage applied then. A class, so every holder of one
/// buff shares the same data.
/// </summary>
public class BuffData
{
    /// <summary>
    /// 施放者id
    /// </summary>
    public int avatarId;

    public SBuffModel buffInfo;

    /// <summary>
    /// 命中概率 0..1
    /// </summary>
    public float probability;

    public DamageData damageData;

    public DamageData damageShield;

    /// <summary>
    /// 结束时的搜索与伤害
    /// </summary>
    public SearchModel searchModel;

    public DamageData damageDataEnd;
}
