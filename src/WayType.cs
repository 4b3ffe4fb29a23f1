using System;

/// <summary>
/// Numbered by position from OnNull = 0, which is also the default value of an unset field.
/// </summary>
[Serializable]
public enum WayType
{
    OnNull,         //空类型
    OnFindEvent,    //环境事件
    OnReadyFight,   //NPC准备战斗
    OnFight,        //NPC战斗中
    OnStageOver,    //关卡结束
    OnNextPoint,
    OnTalk,
    OnCorner
}
