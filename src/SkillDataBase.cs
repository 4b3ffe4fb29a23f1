using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Skill definition. Times are floats in the units the players use. As a struct, an unset eventList
/// stays null, so check it before iterating.
/// </summary>
[System.Serializable]
public struct SkillDataBase  {
    public string name;
    public string rolename;
    public float range; //技能范围半径
    public float TimeScale; //施法时间
    public int Priority;//技能优先级
    public float totaltime;  //移动过程总时间，动画暂停总时间；         
    public float coolingtime;  //公共cd技能冷却时间   
    /// <summary>
    /// firstCoolingTime and startcooltime are measured from the moment the skill is cast.
    /// </summary>
    public float firstCoolingTime;//首次技能冷却时间相对技能释放时间
    public float startcooltime; //技能开始冷却时间，相对技能释放时间  
    public List<SkillEvent> eventList; //技能关键帧的事件列表    
    public SkillType skillType;//技能类型
    /// <summary>
    /// Per the existing comment, 0 means the big skill has no showcase.
    /// </summary>
    public float bigSkillShowTime;//大招展示时间，为0时，表示该大招没有展示,展示时英雄整体向上移动
    public float breakTime;//被打断之后，不在使用技能的持续时间    
   
    /// <summary>
    /// 被动技能类型 
    /// </summary>
    public PassiveType passiveType;//PassiveType
    /// <summary>
    /// 被动触发类型，根据类型进行相应的触发
    /// </summary>
    public OnPassiveType onpassiveType;
    /// <summary>
    /// changeSkillid is an int with no linked type given here.
    /// </summary>
    public int changeSkillid;
    public DirectionType directionType;   
}

/// <summary>
/// 技能关键帧的定义
/// </summary>
[System.Serializable]
public struct SkillEvent
{
    /// <summary>
    /// timeEventPoint orders the events in eventList. info is a string that each event type
    /// deserializes for itself.
    /// </summary>
    public float timeEventPoint;//时间点
    public SkillEventType eventType;//事件类型
    public string info; //序列化字符串，反序列化到相应的data    
}
