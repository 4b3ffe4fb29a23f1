using UnityEngine;

public enum PassiveType
{
    /// <summary>
    /// None is 0 and the others follow 1 to 6 in order.
    /// </summary>
    None,
    /// <summary>
    /// 添加属性
    /// </summary>
    AddProperty,
    /// <summary>
    /// 添加属性（根据脚本）
    /// </summary>
    AddPropertyScript,
    /// <summary>
    /// 战斗属性
    /// </summary>
    BattleProperty,
    /// <summary>
    /// BUFF
    /// </summary>
    Buff,
    /// <summary>
    /// 切换技能
    /// </summary>
    ChangeSkill,
    /// <summary>
    /// 脚本
    /// </summary>
    Script
}
/*
 被动技能类型 ，根据类型进行相应的触发
     */
