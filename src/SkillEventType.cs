using UnityEngine;


/// <summary>
/// Search is 0. Values follow declaration order up to ShootBuff at 14, so append new events at the
/// end.
/// </summary>
public enum SkillEventType {
    /// <summary>
    /// 寻找目标
    /// </summary>
    Search,
    Anim,
    Action,
    Fx,
    Sound,
    /// <summary>
    /// 碰撞检测，买单预情况，不需要伤害。只要检测到沿途的目标，不需要子弹直接飞过去
    /// </summary>
    Detect,
    /// <summary>
    /// 碰撞检测，实心子弹。检测到了生成子弹，需要子弹飞行
    /// </summary>
    Shoot,
    Damage,
    SBuff,
    /// <summary>
    /// 在使用技能的时候被动buff触发
    /// </summary>
    PassiveSkill,
    Script,
    /// <summary>
    /// 如果检测到目标，就生成子弹打一下目标，不需要子弹飞过去
    /// </summary>
    IfDetect,
    /// <summary>
    /// 碰撞到目标，直接生成Buff
    /// </summary>
    DetectBuff,
    /// <summary>
    /// 如果碰撞到目标，就生成BUFF，不需要生成子弹，法拉利判断（飞行道具能不能碰到，不能，不生成，能则生成，也不需要子弹飞过去）
    /// </summary>
    BuffSearchDetect,
    /// <summary>
    /// 沿途检测到目标，生成子弹，生成buff
    /// </summary>
    ShootBuff,
}

/*
 * 攻击事件类型定义
 * 包括：聚集目标，播放动画，聚集点特效，播放技能音效， （碰撞检测（买单预情况，不需要伤害。只要检测到沿途的目标，不需要子弹直接飞过去）， 
 * 发射子弹，造成伤害，施加（技能箭锋）buff，被动buff触发， 脚本控制
 * 
 */
