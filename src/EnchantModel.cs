/// <summary>
/// Serializable bonus record for one enchant entry, made of integer stat fields followed by two
/// float stats.
/// </summary>
[System.Serializable]
public struct EnchantModel
{
    /// <summary>
    /// 附魔表ID
    /// </summary>
    public int id;
    public int power;
    public int intelligence;
    public int agile;
    public int hp;
    public int attack;
    public int magic;
    public int armor;
    public int resistance;
    public int physicalcrit;
    public int magiccrit;
    public int hpRecovery;
    public int enRecovery;
    public int arPenetration;
    public int rePenetration;

    public int hit;
    public int dodge;
    public int blood;
    /// <summary>
    /// treatment and enReduce are float while every other stat here is int, so only these two keep
    /// fractions.
    /// </summary>
    public float treatment;
    public float enReduce;
}
