using UnityEngine;

/// <summary>
/// 统计结果类型
/// </summary>
public struct StatisticsModel {
    /// <summary>
    /// avatar类型
    /// </summary>
    public AvatarType avatarType;
    /// <summary>
    /// 角色的id
    /// </summary>
    public int id;
    /// <summary>
    /// 对应的表id 
    /// </summary>
    public int tableId;
    /// <summary>
    /// 测试的伤害
    /// </summary>
    public float attack;

    /// <summary>
    /// 技能产生的真实伤害
    /// </summary>
    public float realattack;

}
