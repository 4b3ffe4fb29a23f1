using UnityEngine;

/// <summary>
/// TypeTargetObject is 0, TypeTargetArea is 1 and TypeFlyDirect is 2.
/// </summary>
public enum SkillFlyType{
    /// <summary>
    /// 跟踪，飞行道具飞向敌方某点
    /// </summary>
    TypeTargetObject,

    TypeTargetArea,
    /// <summary>
    /// 跟踪，飞行轨迹不受限制随技能释放方向而定
    /// </summary>
    TypeFlyDirect
}
