/// <summary>
/// Plain struct holding two int ids, a float Hp and an int count_blood.
/// </summary>
public struct InitBossBloodMsg
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    public int tableId;
    public float Hp;
    public int count_blood;
}
