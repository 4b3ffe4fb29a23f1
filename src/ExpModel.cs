/// <summary>
/// Serializable row, keyed by id, of integer limit, reward, experience and skill money amounts.
/// </summary>
[System.Serializable]
public struct ExpModel
{
    public int id;
    public int limit;
    public int reward;
    public int exp;
    public int hero_exp;
    public int skill_money;

}
