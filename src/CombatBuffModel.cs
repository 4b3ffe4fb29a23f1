/// <summary>
/// buff数据库
/// </summary>
[System.Serializable]
public struct CombatBuffModel
{
    /// <summary>
    /// buff管理中的ID type ( 4:规划Buff、5:特殊Buff 6:装备Buff)
    /// </summary>
    public int id;

    /// <summary>
    /// 数据单元 damage
    /// </summary>
    public float damage;

    /// <summary>
    /// 数据单元 treatment
    /// </summary>
    public float treatment;

    /// <summary>
    /// 数据单元 shield
    /// </summary>
    public float shield;
}
